/*
 * Zero-based positions of the generator's arguments, numbered 0 through 9, from the DLL path to
 * the selected-class option.
 */
namespace Generateur.Enum;
public enum ArgumentIndex
{
    DllPath = 0,
    PathTemplate = 1,
    TargetNamespace = 2,
    PathController = 3,
    PathTS = 4,
    PathService = 5,
    PathTest = 6,
    FilePathRouteEnum = 7,
    FilePathRouteConfig = 8,
    OnlySelectedClass = 9
}
