/*
 * Wraps one SqlConnection that is opened for each query and closed after it. getDataSet fills a
 * DataSet through a SqlDataAdapter and closes the connection on both success and error, rethrowing
 * the error. loadAll builds the SQL by appending a filter and a sort, then calls getDataSet.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DtoWizardV2
{
    public class Connexion
    {
        private SqlConnection _myConnexion = new SqlConnection();
        private string _sConnexion = "";
        public Connexion(string sConnexion)
        {
            _sConnexion = sConnexion;
        }


  
        // Initialisation de la connexion à la base de données
        public void InitialiseConnection()
        {
            // Closing first lets this run on a connection that is already open, since
            // SqlConnection refuses a new ConnectionString while open.
            _myConnexion.Close();
            _myConnexion.ConnectionString =  this._sConnexion;
            _myConnexion.Open();
        }

        // Fermeture de la connexion à la base de données
        public void CloseConnection()
        {
            _myConnexion.Close();
        }

        // Chargement de données
        public DataSet loadAll(string sSql ,string sFiltre, string sTri = "")
        {
            if (!string.IsNullOrEmpty(sFiltre))
            {
                sSql = sSql + " WHERE " + sFiltre;
            }

            if (!string.IsNullOrEmpty(sTri))
            {
                // Example: sTri "name ASC" turns "select ... " into "select ...  ORDER BY  name
                // ASC". When a sort is given, sSql must not already contain its own ORDER BY.
                sSql = sSql + " ORDER BY  " + sTri;
            }

            // With a single string argument, this call binds to the overload without parameters.
            return getDataSet(sSql);
        }


        public DataSet getDataSet(string  sSql)
        {
            InitialiseConnection();
            
                try
                {
                SqlDataAdapter da = new SqlDataAdapter(sSql, _myConnexion);
                DataSet dataSet = new DataSet();
                da.Fill(dataSet);
                CloseConnection();

                return dataSet;
                }
                catch (Exception)
                {
                CloseConnection();
                // The query's error goes on to the caller.
                throw;
                }

            

        }

        // Chargement de données avec paramètres
        public DataSet getDataSet(string sSql, params SqlParameter[] parameters)
        {
            InitialiseConnection();

            try
            {
                SqlDataAdapter da = new SqlDataAdapter(sSql, _myConnexion);
                // A SqlParameter can belong to only one command's collection, so each call needs
                // fresh parameter objects.
                da.SelectCommand.Parameters.AddRange(parameters);
                DataSet dataSet = new DataSet();
                da.Fill(dataSet);
                CloseConnection();

                return dataSet;
            }
            catch (Exception)
            {
                CloseConnection();
                throw;
            }
        }

    }
}
