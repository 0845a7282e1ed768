// Stand-in for SQL Server: the database behind the TDS server. The schema script's tables are
// created in SQLite, and from them the catalog that the wizard reads: sysobjects (xtype 'U') and
// INFORMATION_SCHEMA.COLUMNS. The given SQL runs as it is, with its @ parameters bound.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public class Catalogue
{
    private readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");

    public Catalogue(string schema)
    {
        db.Open();
        Executer(Regex.Replace(schema, @"\(\s*max\s*\)", "(-1)", RegexOptions.IgnoreCase));
        var tables = Lire("select name from sqlite_master where type = 'table' order by rowid").Lignes.Select(l => (string)l[0]).ToList();
        // Only these columns exist. SQL Server's sysobjects and INFORMATION_SCHEMA.COLUMNS have
        // many more, which a query here cannot select.
        Executer("ATTACH DATABASE ':memory:' AS INFORMATION_SCHEMA;"
            + "CREATE TABLE sysobjects (name nvarchar(128) COLLATE NOCASE, xtype char(2));"
            + "CREATE TABLE INFORMATION_SCHEMA.COLUMNS (TABLE_NAME nvarchar(128) COLLATE NOCASE, COLUMN_NAME nvarchar(128) COLLATE NOCASE,"
            + " ORDINAL_POSITION int, IS_NULLABLE varchar(3), DATA_TYPE nvarchar(128), CHARACTER_MAXIMUM_LENGTH int);");
        foreach (var table in tables)
        {
            // Only the script's tables enter sysobjects. SQL Server also lists views, procedures
            // and constraints there.
            Executer("insert into sysobjects values (@t, 'U')", ("@t", table));
            var colonnes = Lire("select name, type, \"notnull\", pk from pragma_table_info(@t)", ("@t", table)).Lignes;
            for (var i = 0; i < colonnes.Count; i++)
            {
                var type = Regex.Match((string)colonnes[i][1], @"^\s*(\w+)\s*(?:\(\s*(-?\d+))?");
                var longueur = int.TryParse(type.Groups[2].Value, out var n) ? n : (int?)null;
                // A length is kept only for types whose name contains char. SQL Server also fills
                // it for binary and varbinary columns.
                Executer("insert into INFORMATION_SCHEMA.COLUMNS values (@t, @c, @p, @n, @d, @l)", ("@t", table), ("@c", colonnes[i][0]),
                    ("@p", i + 1), ("@n", (long)colonnes[i][2] == 0 && (long)colonnes[i][3] == 0 ? "YES" : "NO"),
                    ("@d", type.Groups[1].Value.ToLower()), ("@l", type.Groups[1].Value.ToLower().Contains("char") ? longueur : null));
            }
        }
    }

    public record Resultat(string[] Colonnes, List<object[]> Lignes, int LignesModifiees);

    public Resultat Lire(string sql, params (string Nom, object Valeur)[] parametres)
    {
        lock (db)
        {
            using var commande = Commande(sql, parametres);
            using var lecteur = commande.ExecuteReader();
            var colonnes = Enumerable.Range(0, lecteur.FieldCount).Select(lecteur.GetName).ToArray();
            var lignes = new List<object[]>();
            while (lecteur.Read())
            {
                var ligne = new object[lecteur.FieldCount];
                lecteur.GetValues(ligne);
                lignes.Add(ligne);
            }
            return new Resultat(colonnes, lignes, lecteur.RecordsAffected);
        }
    }

    private void Executer(string sql, params (string Nom, object Valeur)[] parametres)
    {
        using var commande = Commande(sql, parametres);
        commande.ExecuteNonQuery();
    }

    private SqliteCommand Commande(string sql, (string Nom, object Valeur)[] parametres)
    {
        var commande = new SqliteCommand(sql, db);
        foreach (var (nom, valeur) in parametres)
        {
            commande.Parameters.AddWithValue(nom, valeur ?? DBNull.Value);
        }
        return commande;
    }
}
