/*
 * Two cloisonnement levels; Aucun is zero, so it is the default value.
 */
namespace Jalvoto.Core6.Generateur.Enum
{
    public enum ECloisonnement
    {
        Aucun,
        Strict,
    }
}
