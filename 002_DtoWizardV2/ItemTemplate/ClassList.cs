using System;
using System.ComponentModel.DataAnnotations;
using $parentnamespace$;

namespace $rootnamespace$
{
    /// <summary>
    /// ListDto de $ClassName$ : colonnes de la table $Table$ ($DalNameSpace$).
    /// </summary>
    public class $FileNameList$
    {
$GetSetList$
    }
}
