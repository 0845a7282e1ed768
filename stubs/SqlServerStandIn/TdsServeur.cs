// Stand-in for SQL Server: answers the TDS 7.4 messages that the SqlClient of the wizard sends
// (PRELOGIN, LOGIN7, SQL batch, RPC sp_executesql) and hands each query to the SQLite catalog.
// No TLS (encryption not supported), no authentication: it listens on 127.0.0.1 only.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

public class TdsServeur
{
    private const int TaillePaquet = 4096;
    private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    private readonly Catalogue catalogue;

    public TdsServeur(Catalogue catalogue)
    {
        this.catalogue = catalogue;
    }

    public void Ecouter(int port)
    {
        var ecoute = new TcpListener(IPAddress.Loopback, port);
        ecoute.Start();
        Console.WriteLine($"Écoute sur 127.0.0.1:{port}");
        while (true)
        {
            var client = ecoute.AcceptTcpClient();
            new Thread(() => Servir(client)) { IsBackground = true }.Start();
        }
    }

    private void Servir(TcpClient client)
    {
        using (client)
        using (var flux = client.GetStream())
        {
            try
            {
                while (Lire(flux) is var (type, message))
                {
                    // Only these four message types get a reply. Any other, such as an attention
                    // sent to cancel a query, is dropped, whereas SQL Server acknowledges an
                    // attention.
                    var reponse = type switch
                    {
                        0x12 => PreLogin(),
                        0x10 => Login(message),
                        0x01 => Executer(Texte(message, Entetes(message), message.Length), false),
                        0x03 => Rpc(message),
                        _ => null,
                    };
                    if (reponse != null)
                    {
                        Ecrire(flux, reponse);
                    }
                }
            }
            catch (IOException)
            {
            }
        }
    }

    private static (byte, byte[])? Lire(Stream flux)
    {
        var message = new MemoryStream();
        var entete = new byte[8];
        do
        {
            if (!LireTout(flux, entete))
            {
                return null;
            }
            var corps = new byte[(entete[2] << 8 | entete[3]) - 8];
            if (!LireTout(flux, corps))
            {
                return null;
            }
            message.Write(corps);
        } while ((entete[1] & 0x01) == 0);
        return (entete[0], message.ToArray());
    }

    private static bool LireTout(Stream flux, byte[] tampon)
    {
        for (var lu = 0; lu < tampon.Length;)
        {
            var n = flux.Read(tampon, lu, tampon.Length - lu);
            if (n == 0)
            {
                return false;
            }
            lu += n;
        }
        return true;
    }

    private static void Ecrire(Stream flux, byte[] reponse)
    {
        byte numero = 1;
        for (var debut = 0; debut == 0 || debut < reponse.Length; debut += TaillePaquet - 8)
        {
            var taille = Math.Min(TaillePaquet - 8, reponse.Length - debut);
            var dernier = debut + taille >= reponse.Length;
            flux.Write(new byte[] { 0x04, (byte)(dernier ? 0x01 : 0x00), (byte)((taille + 8) >> 8), (byte)(taille + 8), 0, 0, numero++, 0 });
            flux.Write(reponse, debut, taille);
        }
    }

    private static byte[] PreLogin()
    {
        // VERSION (12.0.2000) then ENCRYPTION = 2, not supported.
        return new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 12, 0, 0x07, 0xD0, 0, 0, 0x02 };
    }

    private static byte[] Login(byte[] message)
    {
        var debut = BitConverter.ToUInt16(message, 68);
        var longueur = BitConverter.ToUInt16(message, 70);
        // Any database name is accepted, reported back as current, and answered from the same
        // catalog. SQL Server refuses a login to a database that does not exist.
        var baseDeDonnees = longueur == 0 ? "master" : Encoding.Unicode.GetString(message, debut, longueur * 2);
        var r = new Reponse();
        r.EnvChange(1, w => { w.BVarChar(baseDeDonnees); w.BVarChar("master"); });
        r.EnvChange(7, w => { w.Write((byte)5); w.Write(Collation); w.Write((byte)0); });
        r.EnvChange(4, w => { w.BVarChar(TaillePaquet.ToString()); w.BVarChar(TaillePaquet.ToString()); });
        r.Jeton(0xAD, w =>
        {
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.BVarChar("Microsoft SQL Server");
            w.Write(new byte[] { 12, 0, 0x07, 0xD0 });
        });
        r.Done(0xFD, 0, 0, 0);
        return r.Octets();
    }

    private static int Entetes(byte[] message) => BitConverter.ToInt32(message, 0);

    private static string Texte(byte[] message, int debut, int fin) => Encoding.Unicode.GetString(message, debut, fin - debut);

    private byte[] Rpc(byte[] message)
    {
        var lecteur = new BinaryReader(new MemoryStream(message));
        lecteur.BaseStream.Position = Entetes(message);
        var procedure = lecteur.ReadUInt16() == 0xFFFF ? lecteur.ReadUInt16() : -1;
        lecteur.ReadUInt16();
        var parametres = new List<(string Nom, object Valeur)>();
        while (lecteur.BaseStream.Position < message.Length)
        {
            var nom = Encoding.Unicode.GetString(lecteur.ReadBytes(lecteur.ReadByte() * 2));
            lecteur.ReadByte();
            var type = lecteur.ReadByte();
            // Parameters of any type other than these two codes give an error, while SQL Server
            // accepts parameters of every data type.
            if (type != 0xE7 && type != 0xEF)
            {
                return Erreur($"Type de paramètre 0x{type:X2} non géré.");
            }
            var max = lecteur.ReadUInt16();
            lecteur.ReadBytes(5);
            parametres.Add((nom, max == 0xFFFF ? LirePlp(lecteur) : LireNVarChar(lecteur)));
        }
        if (procedure != 10 || parametres.Count < 1)
        {
            return Erreur("Seule la procédure sp_executesql est gérée.");
        }
        // The second sp_executesql parameter, the declaration list, is skipped, so declared names
        // and types are never checked against the values as SQL Server does.
        return Executer((string)parametres[0].Valeur, true, parametres.Skip(2).ToArray());
    }

    private static string LireNVarChar(BinaryReader lecteur)
    {
        var longueur = lecteur.ReadUInt16();
        return longueur == 0xFFFF ? null : Encoding.Unicode.GetString(lecteur.ReadBytes(longueur));
    }

    private static string LirePlp(BinaryReader lecteur)
    {
        if (lecteur.ReadUInt64() == ulong.MaxValue)
        {
            return null;
        }
        var octets = new MemoryStream();
        for (var morceau = lecteur.ReadUInt32(); morceau != 0; morceau = lecteur.ReadUInt32())
        {
            octets.Write(lecteur.ReadBytes((int)morceau));
        }
        return Encoding.Unicode.GetString(octets.ToArray());
    }

    private byte[] Executer(string sql, bool procedure, params (string Nom, object Valeur)[] parametres)
    {
        Catalogue.Resultat resultat;
        try
        {
            resultat = catalogue.Lire(sql, parametres);
        }
        catch (Exception ex)
        {
            return Erreur(ex.Message);
        }
        var r = new Reponse();
        if (resultat.Colonnes.Length == 0)
        {
            r.Done(procedure ? (byte)0xFF : (byte)0xFD, 0x10, 0, resultat.LignesModifiees);
        }
        else
        {
            // A column whose values are all integers goes out as INTN of 4 (or 8) bytes, any other as
            // NVARCHAR (0).
            var entiers = Enumerable.Range(0, resultat.Colonnes.Length)
                .Select(i => resultat.Lignes.Any(l => l[i] is long) && resultat.Lignes.All(l => l[i] is long || l[i] is DBNull)
                    ? (resultat.Lignes.Any(l => l[i] is long v && (v > int.MaxValue || v < int.MinValue)) ? 8 : 4) : 0)
                .ToArray();
            // Unlike SQL Server, which describes each column by its own type, a date column, for
            // instance, arrives here as text.
            r.Jeton(0x81, w =>
            {
                w.Write((ushort)resultat.Colonnes.Length);
                for (var i = 0; i < resultat.Colonnes.Length; i++)
                {
                    w.Write(0);
                    w.Write((ushort)0x0001);
                    if (entiers[i] > 0)
                    {
                        w.Write((byte)0x26);
                        w.Write((byte)entiers[i]);
                    }
                    else
                    {
                        w.Write((byte)0xE7);
                        w.Write((ushort)8000);
                        w.Write(Collation);
                    }
                    w.BVarChar(resultat.Colonnes[i]);
                }
            }, false);
            foreach (var ligne in resultat.Lignes)
            {
                r.Jeton(0xD1, w =>
                {
                    for (var i = 0; i < ligne.Length; i++)
                    {
                        if (ligne[i] is DBNull)
                        {
                            w.Write(entiers[i] > 0 ? new byte[] { 0 } : new byte[] { 0xFF, 0xFF });
                        }
                        else if (entiers[i] > 0)
                        {
                            w.Write((byte)entiers[i]);
                            w.Write(BitConverter.GetBytes((long)ligne[i]), 0, entiers[i]);
                        }
                        else
                        {
                            // Text is cut at 8000 bytes, that is 4000 characters, where SQL Server
                            // sends a longer nvarchar(max) value in full.
                            var texte = Encoding.Unicode.GetBytes(Convert.ToString(ligne[i], System.Globalization.CultureInfo.InvariantCulture));
                            w.Write((ushort)Math.Min(texte.Length, 8000));
                            w.Write(texte, 0, Math.Min(texte.Length, 8000));
                        }
                    }
                }, false);
            }
            r.Done(procedure ? (byte)0xFF : (byte)0xFD, 0x10, 0xC1, resultat.Lignes.Count);
        }
        if (procedure)
        {
            r.Jeton(0x79, w => w.Write(0), false);
            r.Done(0xFE, 0, 0xE0, 0);
        }
        return r.Octets();
    }

    /// <summary>
    /// Every failure carries number 50000 and severity 16 with the SQLite message, whereas SQL
    /// Server gives each error its own number and text.
    /// </summary>
    private static byte[] Erreur(string texte)
    {
        var r = new Reponse();
        r.Jeton(0xAA, w =>
        {
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)texte.Length);
            w.Write(Encoding.Unicode.GetBytes(texte));
            w.BVarChar("127.0.0.1");
            w.BVarChar("");
            w.Write(1);
        });
        r.Done(0xFD, 0x02, 0, 0);
        return r.Octets();
    }

    private class Reponse
    {
        private readonly MemoryStream octets = new MemoryStream();

        public void EnvChange(byte type, Action<Ecrivain> valeurs) => Jeton(0xE3, w => { w.Write(type); valeurs(w); });

        /// <summary>Writes a token; with a length, its body is preceded by a USHORT length.</summary>
        public void Jeton(byte jeton, Action<Ecrivain> corps, bool longueur = true)
        {
            var tampon = new MemoryStream();
            corps(new Ecrivain(tampon));
            var w = new Ecrivain(octets);
            w.Write(jeton);
            if (longueur)
            {
                w.Write((ushort)tampon.Length);
            }
            w.Write(tampon.ToArray());
        }

        public void Done(byte jeton, ushort etat, ushort commande, long lignes) =>
            Jeton(jeton, w => { w.Write(etat); w.Write(commande); w.Write(lignes); }, false);

        public byte[] Octets() => octets.ToArray();
    }

    private class Ecrivain : BinaryWriter
    {
        public Ecrivain(Stream flux) : base(flux, Encoding.Unicode)
        {
        }

        public void BVarChar(string texte)
        {
            Write((byte)texte.Length);
            Write(Encoding.Unicode.GetBytes(texte));
        }
    }
}
