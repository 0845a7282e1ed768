using System;
using System.ComponentModel.DataAnnotations;
using $parentnamespace$;

namespace $rootnamespace$
{
    /// <summary>
    /// BaseDto de $ClassName$ : colonnes de la table $Table$ ($DalNameSpace$).
    /// </summary>
    public class $FileNameBase$
    {
$GetSetSelectList$
    }
}
