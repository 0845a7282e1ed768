/*
 * Lets the user pick a table and, in three check lists, the columns for a Dto, a ListDto and a
 * BaseDto. Each checked column becomes C# property text with validation attributes. Choosing a
 * table names the output file and class and rebinds all three lists to that table's columns.
 * Ajouter runs the three generators into the BaseForm text properties and closes, while Annuler
 * closes with AddItem false. The two checkboxes set the flags the wizard reads to pick which files
 * to add.
 */
using System;
using System.ComponentModel.Design;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DtoWizardV2.App_Code;

public partial class UserInputForm : BaseForm
{


    /// <summary>
    /// Both start true to match the checkboxes, which the designer creates already checked.
    /// </summary>
    public bool AddFicheAndListe { get; set; } = true;
    public bool AddSelectList { get; set; } = true;
    public UserInputForm(string sSolutionDirectory, string FileName) : base(sSolutionDirectory)
    {
        
        InitializeComponent();
        ChargerListeDeroulante();
        // Relies on a selected table after binding. With no user table, SelectedItem is null and
        // the indexing below throws.
        var itemSelected = (DataRowView)cbTables.SelectedItem;
        txtNomFichier.Text = FormatNomFichier(itemSelected["name"].ToString());
        ClassName = FormatNomFichier(itemSelected["name"].ToString()).Replace("Dto", "");
        
    }

    private void ChargerListeDeroulante()
    {
        cbTables.DataSource = GetTables();
        cbTables.DisplayMember = "name";
    }

    private string ConstruireGetSet(DataRowView drv,  string prefix)
    {
        // A column named id, in any case, counts as nullable, so it gets "?" and no [Required].
        bool isNullable = (string)drv["IS_NULLABLE"] == "YES" || drv["COLUMN_NAME"].ToString().ToLower() == "id" ;
        bool isOffset = drv["DATA_TYPE"].ToString().ToLower().Contains("offset");
        bool isDatetime = drv["DATA_TYPE"].ToString().ToLower().Contains("datetime");
        // For non-character types CHARACTER_MAXIMUM_LENGTH is DBNull, which reads as an empty
        // string. Max-length columns report -1. Neither case gets a StringLength attribute.
        string lineResult = "";

        /*== Limitation de la longueur des chaînes ==*/
        if (!string.IsNullOrEmpty(drv["CHARACTER_MAXIMUM_LENGTH"].ToString()) && (int)drv["CHARACTER_MAXIMUM_LENGTH"] > 0){
          lineResult +=   string.Format("[StringLength({0})]" + Environment.NewLine, drv["CHARACTER_MAXIMUM_LENGTH"]);
        }

        if (!isNullable){
            lineResult += "[Required]" + Environment.NewLine;
        }
        if(isDatetime)
        {
            lineResult +=   string.Format("[DisplayFormat(ApplyFormatInEditMode = true, DataFormatString =\"{{0:d}}\")]{0}", Environment.NewLine);
        }

        // Example: prefix "OrderDto" and column "Total" give the resource name "OrderDto__Total".
        // BaseDto properties get no Display attribute.
        if(!prefix.Contains("BaseDto"))
            lineResult += "[Display(Name=\"" + prefix + "__" +drv["COLUMN_NAME"].ToString() +  "\", ResourceType = typeof(Resources.Resources.Dto))]" + Environment.NewLine;

        string offset = isOffset ? "Offset" : "";
        // Any datetime-family type (datetime, datetime2, smalldatetime) becomes DateTime; a type
        // containing "offset" becomes DateTimeOffset. The other SQL types are replaced on the type
        // name alone, in this order, so attributes and column names keep their text.
        string typage = isDatetime ? "DateTime"+offset : drv["DATA_TYPE"].ToString()
            .Replace("real", "float")
            .Replace("varbinary", "string")
            .Replace("nvarchar", "string")
            .Replace("varchar", "string")
            .Replace("ntext", "string")
            .Replace("text", "string")
            .Replace("nchar", "string")
            .Replace("char", "string")
            .Replace("bit", "bool")
            .Replace("uniqueidentifier", "Guid")
            .Replace("bigint", "long")
            .Replace("smallint", "short")
            .Replace("tinyint", "byte")
            .Replace("smallmoney", "decimal")
            .Replace("money", "decimal")
            .Replace("numeric", "decimal")
            .Replace("date", "DateTime")
            .Replace("timestamp", "byte[]")
            .Replace("time", "TimeSpan")
           ;
        string nul = isNullable ? "?" : "" ;
        // Example: a NOT NULL nvarchar(50) column Name yields [StringLength(50)], [Required], the
        // Display line and "public string Name{ get; set; }". A nullable int column Qty yields the
        // Display line and "public int? Qty{ get; set; }".
        lineResult +=  "public " + typage + nul+ " " + drv["COLUMN_NAME"].ToString() + "{ get; set; }"
            + Environment.NewLine;
        return  lineResult;
    }
    /// <summary>
    /// FileName and AddItem are set only when all three generators succeed; on an exception the
    /// error is shown, the partial text is dropped, the form stays open and AddItem keeps its
    /// previous value.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
        try
        {
            GenerateFicheContent();
            GenerateListContent();
            GenerateSelectListContent();
            FileName = txtNomFichier.Text;
            AddItem = true;
            Close();
        }
        catch (Exception ex)
        {
            GetSet = GetSetList = GetSetSelectList = "";
            MessageBox.Show(ex.Message);
        }
    }

    private void GenerateFicheContent()
    {
        foreach (DataRowView drv in clChamp.CheckedItems)
        {
            // Checked rows are visited in list order, so the property order follows the order of
            // the rows in the list.
            GetSet += ConstruireGetSet(drv,ClassName + "Dto");
        }
    }

    private void GenerateListContent()
    {
        foreach (DataRowView drv in clChampList.CheckedItems)
        {
            GetSetList += ConstruireGetSet(drv, ClassName + "ListDto");
        }
    }

    private void GenerateSelectListContent()
    {
        foreach (DataRowView drv in clChampSelectList.CheckedItems)
        {
            GetSetSelectList += ConstruireGetSet(drv, ClassName + "BaseDto");
        }
    }

   

    private void button2_Click(object sender, EventArgs e)
    {
        // AddItem false makes ShouldAddProjectItem reject every file.
        AddItem = false;
        Close();
    }

    private string FormatNomFichier(string nameValue)
    {
        if (nameValue.EndsWith("s"))
        {
            // Example: "Orders" gives "OrderDto", and "Person", which does not end in s, gives
            // "PersonDto".
            nameValue = nameValue.Substring(0, nameValue.Length - 1);
        }
        return nameValue + "Dto";
    }

    private void cbTables_SelectedIndexChanged(object sender, EventArgs e)
    {
        var itemSelected = (DataRowView)cbTables.SelectedItem;
        txtNomFichier.Text = FormatNomFichier(itemSelected["name"].ToString());
        // ClassName drops "Dto" from the file name, so "OrderDto" becomes "Order". The generators
        // later use it as the prefix for the Display names.
        ClassName = FormatNomFichier(itemSelected["name"].ToString()).Replace("Dto", "");
        TableName = itemSelected["name"].ToString();
        if (!string.IsNullOrEmpty(TableName))
        {
            // One column query feeds all three lists, which are bound to the same DataTable.
            var res = GetChamps(TableName);
            InitClChamp(res);
            InitClChampList(res);
            InitClChampSelectList(res);
        }
    }


    private void InitClChamp(DataTable dt)
    {
        clChamp.DataSource = dt;
        clChamp.DisplayMember = "COLUMN_NAME";
        for (var i = 0; i < clChamp.Items.Count; i++)
        {
            // Non-nullable columns start checked and the others start unchecked.
            if ((string)((DataRowView)clChamp.Items[i])["IS_NULLABLE"] != "YES")
            {
                clChamp.SetItemChecked(i, true);
            }
            // The toggle flag is set true whenever the table has columns, so the first click on
            // the Dto label unchecks everything.
            Checked = true;
        }
    }

    private void InitClChampList(DataTable dt)
    {
        clChampList.DataSource = dt;
        clChampList.DisplayMember = "COLUMN_NAME";
        for (var i = 0; i < clChampList.Items.Count; i++)
        {
            if ((string)((DataRowView)clChampList.Items[i])["IS_NULLABLE"] != "YES")
            {
                clChampList.SetItemChecked(i, true);
            }
            CheckedList = true;
        }
    }

    private void InitClChampSelectList(DataTable dt)
    {
        clChampSelectList.DataSource = dt;
        clChampSelectList.DisplayMember = "COLUMN_NAME";
        for (var i = 0; i < clChampSelectList.Items.Count; i++)
        {
            if ((string)((DataRowView)clChampSelectList.Items[i])["IS_NULLABLE"] != "YES")
            {
                clChampSelectList.SetItemChecked(i, true);
            }
            CheckedSelectList = true;
        }
    }
  
    private void label6_Click(object sender, EventArgs e)
    {
        // Example: after loading, Checked is true, so a click sets it false and unchecks every
        // item. A second click checks them all again.
        Checked = !Checked;
        for (var i = 0; i < clChamp.Items.Count; i++)
        {
            clChamp.SetItemChecked(i, Checked);
        }
    }

    /// <summary>
    /// Per-list toggle states for the three label clicks. Each Init method sets its flag true when
    /// its list has items.
    /// </summary>
    private bool Checked;
    private bool CheckedList;
    private bool CheckedSelectList;

    private void label10_Click(object sender, EventArgs e)
    {
        CheckedSelectList = !CheckedSelectList;
        for (var i = 0; i < clChampSelectList.Items.Count; i++)
        {
            clChampSelectList.SetItemChecked(i, CheckedSelectList);
        }
    }

    private void label9_Click(object sender, EventArgs e)
    {
        CheckedList = !CheckedList;
        for (var i = 0; i < clChampList.Items.Count; i++)
        {
            clChampList.SetItemChecked(i, CheckedList);
        }
    }
    private void cl_Clear_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Only the highlight is cleared in all three lists; check marks stay as they are.
        clChamp.ClearSelected();
        clChampList.ClearSelected();
        clChampSelectList.ClearSelected();

    }

    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {
        // The wizard reads this for classlist.cs and for every file other than classbase.cs.
        AddFicheAndListe = (sender as CheckBox).Checked;
    }

    private void checkBox3_CheckedChanged(object sender, EventArgs e)
    {
        // The wizard reads this only for classbase.cs.
        AddSelectList = (sender as CheckBox).Checked;
    }
}
