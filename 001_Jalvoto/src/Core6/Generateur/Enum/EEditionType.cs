/*
 * Four edition modes; Inline is zero, though GenerateListe defaults to Fiche.
 */
namespace Jalvoto.Core6.Generateur.Enum
{
    public enum EEditionType { 
        Inline, 
        Popup, 
        OnBlur,
        Fiche,
    };
}
