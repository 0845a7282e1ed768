using System;
using System.ComponentModel.DataAnnotations;
using $parentnamespace$;

namespace $rootnamespace$
{
    /// <summary>
    /// Dto de $ClassName$ : colonnes de la table $Table$ ($DalNameSpace$).
    /// </summary>
    public class $FileName$
    {
$GetSet$
    }
}
