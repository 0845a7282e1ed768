/*
 * Base Windows Forms class for the wizard dialog. Building it with a solution directory resolves
 * the connection string through Appsettings. Its query methods use that string to return
 * DataTables of server databases, user tables, a table's columns and foreign-key targets. Each
 * query creates a new Connexion and keeps it in db. The string properties hold generated property
 * text and the user's choices: a derived form fills them, and the wizard reads them after the
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Data.SqlClient;
namespace DtoWizardV2.App_Code
{
    public class BaseForm : System.Windows.Forms.Form
    {
        public string MonPrefixe { get; set; }
        public string MonSuffixe { get; set; }
        public string ConnexionString { get; set; }
        public string SolutionDirectory { get; set; }
        public string TableName { get; set; }
        public string FileName { get; set; }
        public string ClassName { get; set; }
        public Connexion db { get; set; }
        public List<string> ListeConnexionString { get; set; }
        public List<string> ListeModeles { get; set; }
        public string Form { get; set; }

        /// <summary>
        /// Starting these at an empty string means the wizard receives empty text rather than null
        /// when no column is checked. The derived form's generators append to them with +=.
        /// </summary>
        public string GetSet { get; set; } = "";
        public string Meta { get; set; } = "";
        public string ColumeBounds { get; set; }

        public string GetSetList { get; set; } = "";
        public string MetaList { get; set; } = "";

        public string GetSetSelectList { get; set; } = "";
        public string MetaSelectList { get; set; } = "";

        public string listLeftJoin { get; set; }
        public string listLinkedTable { get; set; }
        public string listLinkedTableToLower { get; set; }
        public string listBuilderAdd { get; set; }
        public string listSplitList { get; set; }
        public bool AddItem { get; set; }

        public BaseForm()
        {
        }

        public BaseForm(string sSolutionDirectory)
        {
            SolutionDirectory = sSolutionDirectory;
            // The string is resolved here, before any derived constructor body runs, so a derived
            // form can query tables at once. It is empty when Appsettings finds nothing.
            setConnexionString();
        }

        private void setConnexionString()
        {
            ConnexionString = DtoWizardV2.Appsettings.GetConnexionString(SolutionDirectory);
        }

        /// <summary>
        /// Lists the server's database names, except one excluded name, by pointing the stored
        /// connection string at master.
        /// </summary>
        public DataTable GetBases()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly(); 
            string errorDetails = string.Empty;

            try
            {
                assembly = System.Reflection.Assembly.LoadFrom(@"D:\Travail\telvizo\prod.telvizo.com\src\Lanroria\Jalvoto.Lanroria.Dto\bin\Debug\net6.0\Jalvoto.Lanroria.Dto.dll");
            }
            catch (System.Reflection.ReflectionTypeLoadException ex)
            {
                foreach (Exception exSub in ex.LoaderExceptions)
                {
                    errorDetails += "Erreur de chargement : " + exSub.Message;
                }
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is BadImageFormatException)
            {
                // A missing or unreadable file keeps the executing assembly.
                errorDetails += "Erreur de chargement : " + ex.Message;
            }

            string typeName = "Jalvoto.Core6.Reac.Generator.Models.Model";
           
            var proprietes = assembly.GetType(typeName)?.GetProperties() ?? new System.Reflection.PropertyInfo[0];

            var testprop = ""; 
            foreach (var property in proprietes)
            {
                   testprop +=  property.PropertyType.FullName +  property.Name;
            }
            // The catalog is set to master whether or not the stored string ends with a ";".
            db = new Connexion(new SqlConnectionStringBuilder(ConnexionString) { InitialCatalog = "master" }.ConnectionString);
           
            // loadAll throws the query's error on failure.
            var dataSet = db.loadAll("select name from master.dbo.sysdatabases where name <> 'aco_log' order by name", "", "");

            return dataSet.Tables[0];
        }

        /// <summary>
        /// Lists the user tables (xtype 'U') of the catalog in the stored connection string.
        /// loadAll appends the ORDER BY, so rows come back sorted by name.
        /// </summary>
        public DataTable GetTables()
        {
            db = new Connexion(ConnexionString);
            var dataSet = db.loadAll("select name from sysobjects where xtype = 'U' ", "", "name ASC");

            return dataSet.Tables[0];
        }

        public DataTable GetChamps(string sTable)
        {
            db = new Connexion(ConnexionString);
            // The table name is passed as a parameter. A null name becomes an empty string, which
            // matches no table and gives an empty result.
            var dataSet = db.getDataSet("select COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, IS_NULLABLE from INFORMATION_SCHEMA.COLUMNS where table_name = @table", new SqlParameter("@table", sTable ?? ""));

            return dataSet.Tables[0];
        }

        public DataTable GetForeignKey(string sTable)
        {
            // Each row names the table and column of the key that a foreign key of sTable points
            // to. CCU is joined on the referenced unique constraint, not on the foreign key
            // itself, so the local column names are not returned.
            db = new Connexion(ConnexionString);
            var mysql = @"select CCU.TABLE_NAME,CCU.COLUMN_NAME  from INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE AS CCU 
			INNER JOIN	INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS AS  RC ON CCU.CONSTRAINT_NAME = RC.UNIQUE_CONSTRAINT_NAME
			INNER JOIN  INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS TC ON RC.CONSTRAINT_NAME = TC.CONSTRAINT_NAME
			WHERE  CONSTRAINT_TYPE = 'FOREIGN KEY'  AND TC.table_name = @table";

            var dataSet = db.getDataSet(mysql, new SqlParameter("@table", sTable ?? ""));

            return dataSet.Tables[0];
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "BaseForm";
            this.ResumeLayout(false);

        }
    }
}
