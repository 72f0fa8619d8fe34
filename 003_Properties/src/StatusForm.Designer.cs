public sealed partial class StatusForm
{
    private bool programa_designer;
    private System.ComponentModel.IContainer components = null;
    private HoverLabelControl cb_0017;
    private ImageButton btn_voltar;
    private System.Windows.Forms.Label lbl_tt_custom_action_1;
    private System.Windows.Forms.Label lbl_tt_custom_action_2;
    private System.Windows.Forms.Label lbl_tt_custom_action_3;
    private System.Windows.Forms.Label lbl_action_4;
    private System.Windows.Forms.Label lbl_custom_action_6;
    private System.Windows.Forms.Label lbl_custom_action_7;
    private System.Windows.Forms.WebBrowser webBrowser1;
    private System.Windows.Forms.Label lbl_txt_instalado;
    private System.Windows.Forms.ToolTip toolTip_custom_action_1;
    private System.Windows.Forms.ToolTip toolTip_custom_action_2;
    private System.Windows.Forms.ToolTip toolTip_custom_action_3;
    private System.Windows.Forms.ToolTip toolTip_custom_action_4;
    private System.Windows.Forms.ToolTip toolTip_custom_action_5;
    private System.Windows.Forms.ToolTip toolTip_custom_action_6;
    private System.Windows.Forms.Label lbl_custom_action_5;
    private System.Windows.Forms.ToolTip toolTip_custom_action_7;

    /// <summary> 
    /// Limpar os recursos que estão sendo usados.
    /// </summary>
    /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Código gerado pelo Designer de Componentes


    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusForm));
        this.cb_0017 = new HoverLabelControl();
        this.btn_voltar = new ImageButton();
        this.lbl_tt_custom_action_1 = new System.Windows.Forms.Label();
        this.lbl_tt_custom_action_2 = new System.Windows.Forms.Label();
        this.lbl_tt_custom_action_3 = new System.Windows.Forms.Label();
        this.lbl_action_4 = new System.Windows.Forms.Label();
        this.lbl_custom_action_6 = new System.Windows.Forms.Label();
        this.lbl_custom_action_7 = new System.Windows.Forms.Label();
        this.webBrowser1 = new System.Windows.Forms.WebBrowser();
        this.lbl_txt_instalado = new System.Windows.Forms.Label();
        this.toolTip_custom_action_1 = new System.Windows.Forms.ToolTip(this.components);
        this.toolTip_custom_action_2 = new System.Windows.Forms.ToolTip(this.components);
        this.toolTip_custom_action_3 = new System.Windows.Forms.ToolTip(this.components);
        this.toolTip_custom_action_4 = new System.Windows.Forms.ToolTip(this.components);
        this.toolTip_custom_action_5 = new System.Windows.Forms.ToolTip(this.components);
        this.toolTip_custom_action_6 = new System.Windows.Forms.ToolTip(this.components);
        this.lbl_custom_action_5 = new System.Windows.Forms.Label();
        this.toolTip_custom_action_7 = new System.Windows.Forms.ToolTip(this.components);
        this.SuspendLayout();
        // 
        // cb_0017
        // 
        this.cb_0017.BackColor = System.Drawing.Color.Transparent;
        this.cb_0017.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cb_0017.BackgroundImage")));
        this.cb_0017.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.cb_0017.Cursor = System.Windows.Forms.Cursors.Hand;
        this.cb_0017.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.cb_0017.SetTextColor(System.Drawing.Color.Black);
        this.cb_0017.ForeColor = System.Drawing.Color.Black;
        this.cb_0017.Location = new System.Drawing.Point(682, 492);
        this.cb_0017.Name = "cb_0017";
        this.cb_0017.Size = new System.Drawing.Size(75, 25);
        this.cb_0017.TabIndex = 10;
        this.cb_0017.SetCaption("Voltar");
        this.cb_0017.Click += new System.EventHandler(this.cb_0017_Click);
        // 
        // btn_voltar
        // 
        this.btn_voltar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.LookupString(1125052328))));
        this.btn_voltar.Cursor = System.Windows.Forms.Cursors.Default;
        this.btn_voltar.NormalImage = ((System.Drawing.Image)(resources.GetObject(StringTable.LookupString(1125052302))));
        this.btn_voltar.Location = new System.Drawing.Point(20, 116);
        this.btn_voltar.Name = StringTable.LookupString(1125052390);
        this.btn_voltar.HoverImage = null;
        this.btn_voltar.Size = new System.Drawing.Size(60, 60);
        this.btn_voltar.TabIndex = 15;
        this.btn_voltar.Visible = false;
        // 
        // lbl_tt_custom_action_1
        // 
        this.lbl_tt_custom_action_1.AutoSize = true;
        this.lbl_tt_custom_action_1.BackColor = System.Drawing.Color.Transparent;
        this.lbl_tt_custom_action_1.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lbl_tt_custom_action_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbl_tt_custom_action_1.Location = new System.Drawing.Point(86, 125);
        this.lbl_tt_custom_action_1.Name = "lbl_tt_custom_action_1";
        this.lbl_tt_custom_action_1.Size = new System.Drawing.Size(409, 27);
        this.lbl_tt_custom_action_1.TabIndex = 19;
        this.lbl_tt_custom_action_1.Text = "■  Verificar para Atualizar";
        this.lbl_tt_custom_action_1.Click += new System.EventHandler(this.lbl_tt_custom_action_1_Click);
        this.lbl_tt_custom_action_1.MouseEnter += new System.EventHandler(this.lbl_tt_custom_action_1_MouseEnter);
        this.lbl_tt_custom_action_1.MouseLeave += new System.EventHandler(this.lbl_tt_custom_action_1_MouseLeave);
        // 
        // lbl_tt_custom_action_2
        // 
        this.lbl_tt_custom_action_2.AutoSize = true;
        this.lbl_tt_custom_action_2.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lbl_tt_custom_action_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbl_tt_custom_action_2.Location = new System.Drawing.Point(86, 397);
        this.lbl_tt_custom_action_2.Name = "lbl_tt_custom_action_2";
        this.lbl_tt_custom_action_2.Size = new System.Drawing.Size(176, 27);
        this.lbl_tt_custom_action_2.TabIndex = 21;
        this.lbl_tt_custom_action_2.Text = "■  Definições";
        this.lbl_tt_custom_action_2.Click += new System.EventHandler(this.lbl_tt_custom_action_2_Click);
        this.lbl_tt_custom_action_2.MouseEnter += new System.EventHandler(this.lbl_tt_custom_action_2_MouseEnter);
        this.lbl_tt_custom_action_2.MouseLeave += new System.EventHandler(this.lbl_tt_custom_action_2_MouseLeave);
        // 
        // lbl_tt_custom_action_3
        // 
        this.lbl_tt_custom_action_3.AutoSize = true;
        this.lbl_tt_custom_action_3.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lbl_tt_custom_action_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbl_tt_custom_action_3.Location = new System.Drawing.Point(89, 262);
        this.lbl_tt_custom_action_3.Name = "lbl_tt_custom_action_3";
        this.lbl_tt_custom_action_3.Size = new System.Drawing.Size(174, 27);
        this.lbl_tt_custom_action_3.TabIndex = 23;
        this.lbl_tt_custom_action_3.Text = "■  Fechar App";
        this.lbl_tt_custom_action_3.Click += new System.EventHandler(this.lbl_tt_custom_action_3_Click);
        this.lbl_tt_custom_action_3.MouseEnter += new System.EventHandler(this.lbl_tt_custom_action_3_MouseEnter);
        this.lbl_tt_custom_action_3.MouseLeave += new System.EventHandler(this.lbl_tt_custom_action_3_MouseLeave);
        // 
        // lbl_action_4
        // 
        this.lbl_action_4.AutoSize = true;
        this.lbl_action_4.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lbl_action_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbl_action_4.Location = new System.Drawing.Point(89, 309);
        this.lbl_action_4.Name = "lbl_action_4";
        this.lbl_action_4.Size = new System.Drawing.Size(181, 27);
        this.lbl_action_4.TabIndex = 25;
        this.lbl_action_4.Text = "■  Repor Ficheiros";
        this.lbl_action_4.Click += new System.EventHandler(this.lbl_action_4_Click);
        this.lbl_action_4.MouseEnter += new System.EventHandler(this.lbl_action_4_MouseEnter);
        this.lbl_action_4.MouseLeave += new System.EventHandler(this.lbl_action_4_MouseLeave);
        // 
        // lbl_custom_action_6
        // 
        this.lbl_custom_action_6.AutoSize = true;
        this.lbl_custom_action_6.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lbl_custom_action_6.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbl_custom_action_6.Location = new System.Drawing.Point(89, 169);
        this.lbl_custom_action_6.Name = StringTable.LookupString(1125052078);
        this.lbl_custom_action_6.Size = new System.Drawing.Size(220, 27);
        this.lbl_custom_action_6.TabIndex = 27;
        this.lbl_custom_action_6.Text = StringTable.LookupString(1125024867);
        this.lbl_custom_action_6.Click += new System.EventHandler(this.lbl_custom_action_6_Click);
        this.lbl_custom_action_6.MouseEnter += new System.EventHandler(this.lbl_custom_action_6_MouseEnter);
        this.lbl_custom_action_6.MouseLeave += new System.EventHandler(this.lbl_custom_action_6_MouseLeave);
        // 
        // lbl_custom_action_7
        // 
        this.lbl_custom_action_7.AutoSize = true;
        this.lbl_custom_action_7.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lbl_custom_action_7.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbl_custom_action_7.Location = new System.Drawing.Point(89, 214);
        this.lbl_custom_action_7.Name = StringTable.LookupString(1125052034);
        this.lbl_custom_action_7.Size = new System.Drawing.Size(119, 27);
        this.lbl_custom_action_7.TabIndex = 31;
        this.lbl_custom_action_7.Text = StringTable.LookupString(1125031778);
        this.lbl_custom_action_7.Click += new System.EventHandler(this.lbl_custom_action_7_Click);
        this.lbl_custom_action_7.MouseEnter += new System.EventHandler(this.lbl_custom_action_7_MouseEnter);
        this.lbl_custom_action_7.MouseLeave += new System.EventHandler(this.lbl_custom_action_7_MouseLeave);
        // 
        // webBrowser1
        // 
        this.webBrowser1.AllowWebBrowserDrop = false;
        this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
        this.webBrowser1.Location = new System.Drawing.Point(0, 200);
        this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
        this.webBrowser1.Name = "webBrowser1";
        this.webBrowser1.ScrollBarsEnabled = false;
        this.webBrowser1.Size = new System.Drawing.Size(800, 150);
        this.webBrowser1.TabIndex = 33;
        this.webBrowser1.Visible = false;
        // 
        // lbl_txt_instalado
        // 
        this.lbl_txt_instalado.AutoSize = true;
        this.lbl_txt_instalado.BackColor = System.Drawing.Color.DarkOrange;
        this.lbl_txt_instalado.Cursor = System.Windows.Forms.Cursors.Default;
        this.lbl_txt_instalado.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbl_txt_instalado.Location = new System.Drawing.Point(89, 127);
        this.lbl_txt_instalado.Name = "lbl_txt_instalado";
        this.lbl_txt_instalado.Size = new System.Drawing.Size(408, 27);
        this.lbl_txt_instalado.TabIndex = 34;
        this.lbl_txt_instalado.Text = "A PCSuite não pode ser atualizada";
        this.lbl_txt_instalado.Visible = false;
        // 
        // lbl_custom_action_5
        // 
        this.lbl_custom_action_5.AutoSize = true;
        this.lbl_custom_action_5.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lbl_custom_action_5.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbl_custom_action_5.Location = new System.Drawing.Point(86, 353);
        this.lbl_custom_action_5.Name = "lbl_custom_action_5";
        this.lbl_custom_action_5.Size = new System.Drawing.Size(265, 27);
        this.lbl_custom_action_5.TabIndex = 35;
        this.lbl_custom_action_5.Text = "■  URL AlvaTra Repositório";
        this.lbl_custom_action_5.Click += new System.EventHandler(this.lbl_custom_action_5_Click);
        this.lbl_custom_action_5.MouseEnter += new System.EventHandler(this.lbl_custom_action_5_MouseEnter);
        this.lbl_custom_action_5.MouseLeave += new System.EventHandler(this.lbl_custom_action_5_MouseLeave);
        // 
        // StatusForm
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
        this.Controls.Add(this.lbl_custom_action_5);
        this.Controls.Add(this.lbl_txt_instalado);
        this.Controls.Add(this.lbl_custom_action_7);
        this.Controls.Add(this.lbl_custom_action_6);
        this.Controls.Add(this.lbl_action_4);
        this.Controls.Add(this.lbl_tt_custom_action_3);
        this.Controls.Add(this.lbl_tt_custom_action_2);
        this.Controls.Add(this.lbl_tt_custom_action_1);
        this.Controls.Add(this.btn_voltar);
        this.Controls.Add(this.cb_0017);
        this.Controls.Add(this.webBrowser1);
        this.Name = "ProgramaUC";
        this.SetTitle(string.Empty);
        this.Controls.SetChildIndex(this.webBrowser1, 0);
        this.Controls.SetChildIndex(this.cb_0017, 0);
        this.Controls.SetChildIndex(this.btn_voltar, 0);
        this.Controls.SetChildIndex(this.lbl_tt_custom_action_1, 0);
        this.Controls.SetChildIndex(this.lbl_tt_custom_action_2, 0);
        this.Controls.SetChildIndex(this.lbl_tt_custom_action_3, 0);
        this.Controls.SetChildIndex(this.lbl_action_4, 0);
        this.Controls.SetChildIndex(this.lbl_custom_action_6, 0);
        this.Controls.SetChildIndex(this.lbl_custom_action_7, 0);
        this.Controls.SetChildIndex(this.lbl_txt_instalado, 0);
        this.Controls.SetChildIndex(this.lbl_custom_action_5, 0);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
}
