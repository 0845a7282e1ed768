partial class UserInputForm
{
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.CheckedListBox clChamp;
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.ComboBox cbTables;
    private System.Windows.Forms.TextBox txtNomFichier;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.CheckedListBox clChampList;
    private System.Windows.Forms.CheckedListBox clChampSelectList;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.CheckBox checkBox3;


    

    private void InitializeComponent()
    {
        this.button1 = new System.Windows.Forms.Button();
        this.clChamp = new System.Windows.Forms.CheckedListBox();
        this.button2 = new System.Windows.Forms.Button();
        this.cbTables = new System.Windows.Forms.ComboBox();
        this.txtNomFichier = new System.Windows.Forms.TextBox();
        this.label5 = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        this.clChampList = new System.Windows.Forms.CheckedListBox();
        this.clChampSelectList = new System.Windows.Forms.CheckedListBox();
        this.label9 = new System.Windows.Forms.Label();
        this.label10 = new System.Windows.Forms.Label();
        this.checkBox1 = new System.Windows.Forms.CheckBox();
        this.checkBox3 = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        // 
        // button1
        // 
        this.button1.Location = new System.Drawing.Point(418, 382);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(75, 23);
        this.button1.TabIndex = 1;
        this.button1.Text = "Ajouter";
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Click += new System.EventHandler(this.button1_Click);
        // 
        // clChamp
        // 
        this.clChamp.CheckOnClick = true;
        this.clChamp.FormattingEnabled = true;
        this.clChamp.Location = new System.Drawing.Point(19, 92);
        this.clChamp.Name = "clChamp";
        this.clChamp.Size = new System.Drawing.Size(154, 199);
        this.clChamp.TabIndex = 9;
        this.clChamp.SelectedIndexChanged += new System.EventHandler(cl_Clear_SelectedIndexChanged);
        // 
        // button2
        // 
        this.button2.Location = new System.Drawing.Point(339, 382);
        this.button2.Name = "button2";
        this.button2.Size = new System.Drawing.Size(75, 23);
        this.button2.TabIndex = 10;
        this.button2.Text = "Annuler";
        this.button2.UseVisualStyleBackColor = true;
        this.button2.Click += new System.EventHandler(this.button2_Click);
        // 
        // cbTables
        // 
        this.cbTables.FormattingEnabled = true;
        this.cbTables.Location = new System.Drawing.Point(19, 38);
        this.cbTables.Name = "cbTables";
        this.cbTables.Size = new System.Drawing.Size(470, 21);
        this.cbTables.TabIndex = 11;
        this.cbTables.SelectedIndexChanged += new System.EventHandler(this.cbTables_SelectedIndexChanged);
        // 
        // txtNomFichier
        // 
        this.txtNomFichier.Location = new System.Drawing.Point(155, 320);
        this.txtNomFichier.Name = "txtNomFichier";
        this.txtNomFichier.Size = new System.Drawing.Size(338, 20);
        this.txtNomFichier.TabIndex = 12;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(20, 323);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(124, 13);
        this.label5.TabIndex = 13;
        this.label5.Text = "Nom du fichier de sortie :";
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new System.Drawing.Point(19, 76);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(93, 13);
        this.label6.TabIndex = 14;
        this.label6.Text = "Dto";
        this.label6.Click += new System.EventHandler(this.label6_Click);
        // 
        // clChampList
        // 
        this.clChampList.CheckOnClick = true;
        this.clChampList.FormattingEnabled = true;
        this.clChampList.Location = new System.Drawing.Point(179, 92);
        this.clChampList.Name = "clChampList";
        this.clChampList.Size = new System.Drawing.Size(154, 199);
        this.clChampList.TabIndex = 16;
        this.clChampList.SelectedIndexChanged += new System.EventHandler(cl_Clear_SelectedIndexChanged);
        // 
        // clChampSelectList
        // 
        this.clChampSelectList.CheckOnClick = true;
        this.clChampSelectList.FormattingEnabled = true;
        this.clChampSelectList.Location = new System.Drawing.Point(339, 92);
        this.clChampSelectList.Name = "clChampSelectList";
        this.clChampSelectList.Size = new System.Drawing.Size(154, 199);
        this.clChampSelectList.TabIndex = 25;
        this.clChampSelectList.SelectedIndexChanged += new System.EventHandler(cl_Clear_SelectedIndexChanged);

        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Location = new System.Drawing.Point(180, 76);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(93, 13);
        this.label9.TabIndex = 21;
        this.label9.Text = "ListDto";
        this.label9.Click += new System.EventHandler(this.label9_Click);
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.Location = new System.Drawing.Point(346, 76);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(93, 13);
        this.label10.TabIndex = 22;
        this.label10.Text = "BaseDto";
        this.label10.Click += new System.EventHandler(this.label10_Click);
        // 
        // checkBox1
        // 
        this.checkBox1.AutoSize = true;
        this.checkBox1.Checked = true;
        this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBox1.Location = new System.Drawing.Point(19, 352);
        this.checkBox1.Name = "checkBox1";
        this.checkBox1.Size = new System.Drawing.Size(135, 17);
        this.checkBox1.TabIndex = 26;
        this.checkBox1.Text = "Ajouter Dto et ListDto";
        this.checkBox1.UseVisualStyleBackColor = true;
        this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
        // 
        // checkBox3
        // 
        this.checkBox3.AutoSize = true;
        this.checkBox3.Checked = true;
        this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBox3.Location = new System.Drawing.Point(179, 352);
        this.checkBox3.Name = "checkBox3";
        this.checkBox3.Size = new System.Drawing.Size(105, 17);
        this.checkBox3.TabIndex = 27;
        this.checkBox3.Text = "Ajouter BaseDto";
        this.checkBox3.UseVisualStyleBackColor = true;
        this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
        // 
        // UserInputForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(516, 417);
        this.Controls.Add(this.checkBox3);
        this.Controls.Add(this.checkBox1);
        this.Controls.Add(this.label10);
        this.Controls.Add(this.label9);
        this.Controls.Add(this.clChampSelectList);
        this.Controls.Add(this.clChampList);
        this.Controls.Add(this.label6);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.txtNomFichier);
        this.Controls.Add(this.cbTables);
        this.Controls.Add(this.button2);
        this.Controls.Add(this.clChamp);
        this.Controls.Add(this.button1);
        this.Name = "UserInputForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Ajouter un ViewModel";
        this.ResumeLayout(false);
        this.PerformLayout();

    }

}
