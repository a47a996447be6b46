/*
 * Moves two settings between this panel's controls and the m_api store: the series combo under
 * "[node],model" and the slave-address up-down under "[node],StaNo". DoDataExchange runs in both
 * directions. When loading, it first picks the product entry from bit 128 of the stored model.
 * That selection fires Product_SelectedIndexChanged, which refills the series list for that
 * product. DDX_Combo binds the series only after that, so the list and the code array it is given
 * have the same length (11 or 2).
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.GARNEREX_INVS
{
	public class MachineSIOControl : DriverControl
	{
		private System.Windows.Forms.Button bnDefault;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.NumericUpDown udSlaveAddr;
		private System.Windows.Forms.Label lbSlaveAddress;
		private System.Windows.Forms.ComboBox cbSeries;
		private System.Windows.Forms.Label lbInvertorModel;

		private string DefSlaveAddress		 = "StaNo";
		private System.Windows.Forms.Label lblwaring;
		private System.Windows.Forms.ComboBox cbProduct;
		private System.Windows.Forms.Label lbProduct;
		/// <summary>
		/// Product index whose series list is loaded now; -1 until the first selection, so choosing
		/// the same product again leaves cbSeries and its choice untouched.
		/// </summary>
		private int m_lSelectedIndex		= -1;

		public MachineSIOControl()
		{
			
			InitializeComponent();
		
			m_TitleTbl[String.Format("[node],{0}","model")] 		= lbInvertorModel.Text; 
			m_TitleTbl[String.Format("[node],{0}",DefSlaveAddress)] 				= lbSlaveAddress.Text;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MachineSIOControl));
			this.lbInvertorModel = new System.Windows.Forms.Label();
			this.bnDefault = new System.Windows.Forms.Button();
			this.lbSlaveAddress = new System.Windows.Forms.Label();
			this.cbSeries = new System.Windows.Forms.ComboBox();
			this.udSlaveAddr = new System.Windows.Forms.NumericUpDown();
			this.lblwaring = new System.Windows.Forms.Label();
			this.cbProduct = new System.Windows.Forms.ComboBox();
			this.lbProduct = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.udSlaveAddr)).BeginInit();
			this.SuspendLayout();
			// 
			// lbInvertorModel
			// 
			this.lbInvertorModel.AccessibleDescription = resources.GetString("lbInvertorModel.AccessibleDescription");
			this.lbInvertorModel.AccessibleName = resources.GetString("lbInvertorModel.AccessibleName");
			this.lbInvertorModel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbInvertorModel.Anchor")));
			this.lbInvertorModel.AutoSize = ((bool)(resources.GetObject("lbInvertorModel.AutoSize")));
			this.lbInvertorModel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbInvertorModel.Dock")));
			this.lbInvertorModel.Enabled = ((bool)(resources.GetObject("lbInvertorModel.Enabled")));
			this.lbInvertorModel.Font = ((System.Drawing.Font)(resources.GetObject("lbInvertorModel.Font")));
			this.lbInvertorModel.Image = ((System.Drawing.Image)(resources.GetObject("lbInvertorModel.Image")));
			this.lbInvertorModel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbInvertorModel.ImageAlign")));
			this.lbInvertorModel.ImageIndex = ((int)(resources.GetObject("lbInvertorModel.ImageIndex")));
			this.lbInvertorModel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbInvertorModel.ImeMode")));
			this.lbInvertorModel.Location = ((System.Drawing.Point)(resources.GetObject("lbInvertorModel.Location")));
			this.lbInvertorModel.Name = "lbInvertorModel";
			this.lbInvertorModel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbInvertorModel.RightToLeft")));
			this.lbInvertorModel.Size = ((System.Drawing.Size)(resources.GetObject("lbInvertorModel.Size")));
			this.lbInvertorModel.TabIndex = ((int)(resources.GetObject("lbInvertorModel.TabIndex")));
			this.lbInvertorModel.Text = resources.GetString("lbInvertorModel.Text");
			this.lbInvertorModel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbInvertorModel.TextAlign")));
			this.lbInvertorModel.Visible = ((bool)(resources.GetObject("lbInvertorModel.Visible")));
			// 
			// bnDefault
			// 
			this.bnDefault.AccessibleDescription = resources.GetString("bnDefault.AccessibleDescription");
			this.bnDefault.AccessibleName = resources.GetString("bnDefault.AccessibleName");
			this.bnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDefault.Anchor")));
			this.bnDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDefault.BackgroundImage")));
			this.bnDefault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDefault.Dock")));
			this.bnDefault.Enabled = ((bool)(resources.GetObject("bnDefault.Enabled")));
			this.bnDefault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDefault.FlatStyle")));
			this.bnDefault.Font = ((System.Drawing.Font)(resources.GetObject("bnDefault.Font")));
			this.bnDefault.Image = ((System.Drawing.Image)(resources.GetObject("bnDefault.Image")));
			this.bnDefault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.ImageAlign")));
			this.bnDefault.ImageIndex = ((int)(resources.GetObject("bnDefault.ImageIndex")));
			this.bnDefault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDefault.ImeMode")));
			this.bnDefault.Location = ((System.Drawing.Point)(resources.GetObject("bnDefault.Location")));
			this.bnDefault.Name = "bnDefault";
			this.bnDefault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDefault.RightToLeft")));
			this.bnDefault.Size = ((System.Drawing.Size)(resources.GetObject("bnDefault.Size")));
			this.bnDefault.TabIndex = ((int)(resources.GetObject("bnDefault.TabIndex")));
			this.bnDefault.Text = resources.GetString("bnDefault.Text");
			this.bnDefault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.TextAlign")));
			this.bnDefault.Visible = ((bool)(resources.GetObject("bnDefault.Visible")));
			this.bnDefault.Click += new System.EventHandler(this.bnDefault_Click);
			// 
			// lbSlaveAddress
			// 
			this.lbSlaveAddress.AccessibleDescription = resources.GetString("lbSlaveAddress.AccessibleDescription");
			this.lbSlaveAddress.AccessibleName = resources.GetString("lbSlaveAddress.AccessibleName");
			this.lbSlaveAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSlaveAddress.Anchor")));
			this.lbSlaveAddress.AutoSize = ((bool)(resources.GetObject("lbSlaveAddress.AutoSize")));
			this.lbSlaveAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSlaveAddress.Dock")));
			this.lbSlaveAddress.Enabled = ((bool)(resources.GetObject("lbSlaveAddress.Enabled")));
			this.lbSlaveAddress.Font = ((System.Drawing.Font)(resources.GetObject("lbSlaveAddress.Font")));
			this.lbSlaveAddress.Image = ((System.Drawing.Image)(resources.GetObject("lbSlaveAddress.Image")));
			this.lbSlaveAddress.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSlaveAddress.ImageAlign")));
			this.lbSlaveAddress.ImageIndex = ((int)(resources.GetObject("lbSlaveAddress.ImageIndex")));
			this.lbSlaveAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSlaveAddress.ImeMode")));
			this.lbSlaveAddress.Location = ((System.Drawing.Point)(resources.GetObject("lbSlaveAddress.Location")));
			this.lbSlaveAddress.Name = "lbSlaveAddress";
			this.lbSlaveAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSlaveAddress.RightToLeft")));
			this.lbSlaveAddress.Size = ((System.Drawing.Size)(resources.GetObject("lbSlaveAddress.Size")));
			this.lbSlaveAddress.TabIndex = ((int)(resources.GetObject("lbSlaveAddress.TabIndex")));
			this.lbSlaveAddress.Text = resources.GetString("lbSlaveAddress.Text");
			this.lbSlaveAddress.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSlaveAddress.TextAlign")));
			this.lbSlaveAddress.Visible = ((bool)(resources.GetObject("lbSlaveAddress.Visible")));
			// 
			// cbSeries
			// 
			this.cbSeries.AccessibleDescription = resources.GetString("cbSeries.AccessibleDescription");
			this.cbSeries.AccessibleName = resources.GetString("cbSeries.AccessibleName");
			this.cbSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbSeries.Anchor")));
			this.cbSeries.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbSeries.BackgroundImage")));
			this.cbSeries.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbSeries.Dock")));
			this.cbSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSeries.Enabled = ((bool)(resources.GetObject("cbSeries.Enabled")));
			this.cbSeries.Font = ((System.Drawing.Font)(resources.GetObject("cbSeries.Font")));
			this.cbSeries.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbSeries.ImeMode")));
			this.cbSeries.IntegralHeight = ((bool)(resources.GetObject("cbSeries.IntegralHeight")));
			this.cbSeries.ItemHeight = ((int)(resources.GetObject("cbSeries.ItemHeight")));
			this.cbSeries.Items.AddRange(new object[] {
														  resources.GetString("cbSeries.Items"),
														  resources.GetString("cbSeries.Items1"),
														  resources.GetString("cbSeries.Items2"),
														  resources.GetString("cbSeries.Items3"),
														  resources.GetString("cbSeries.Items4"),
														  resources.GetString("cbSeries.Items5"),
														  resources.GetString("cbSeries.Items6"),
														  resources.GetString("cbSeries.Items7"),
														  resources.GetString("cbSeries.Items8"),
														  resources.GetString("cbSeries.Items9"),
														  resources.GetString("cbSeries.Items10"),
														  resources.GetString("cbSeries.Items11"),
														  resources.GetString("cbSeries.Items12")});
			this.cbSeries.Location = ((System.Drawing.Point)(resources.GetObject("cbSeries.Location")));
			this.cbSeries.MaxDropDownItems = ((int)(resources.GetObject("cbSeries.MaxDropDownItems")));
			this.cbSeries.MaxLength = ((int)(resources.GetObject("cbSeries.MaxLength")));
			this.cbSeries.Name = "cbSeries";
			this.cbSeries.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbSeries.RightToLeft")));
			this.cbSeries.Size = ((System.Drawing.Size)(resources.GetObject("cbSeries.Size")));
			this.cbSeries.TabIndex = ((int)(resources.GetObject("cbSeries.TabIndex")));
			this.cbSeries.Text = resources.GetString("cbSeries.Text");
			this.cbSeries.Visible = ((bool)(resources.GetObject("cbSeries.Visible")));
			// 
			// udSlaveAddr
			// 
			this.udSlaveAddr.AccessibleDescription = resources.GetString("udSlaveAddr.AccessibleDescription");
			this.udSlaveAddr.AccessibleName = resources.GetString("udSlaveAddr.AccessibleName");
			this.udSlaveAddr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("udSlaveAddr.Anchor")));
			this.udSlaveAddr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("udSlaveAddr.Dock")));
			this.udSlaveAddr.Enabled = ((bool)(resources.GetObject("udSlaveAddr.Enabled")));
			this.udSlaveAddr.Font = ((System.Drawing.Font)(resources.GetObject("udSlaveAddr.Font")));
			this.udSlaveAddr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("udSlaveAddr.ImeMode")));
			this.udSlaveAddr.Location = ((System.Drawing.Point)(resources.GetObject("udSlaveAddr.Location")));
			this.udSlaveAddr.Maximum = new System.Decimal(new int[] {
																		255,
																		0,
																		0,
																		0});
			this.udSlaveAddr.Minimum = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.udSlaveAddr.Name = "udSlaveAddr";
			this.udSlaveAddr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("udSlaveAddr.RightToLeft")));
			this.udSlaveAddr.Size = ((System.Drawing.Size)(resources.GetObject("udSlaveAddr.Size")));
			this.udSlaveAddr.TabIndex = ((int)(resources.GetObject("udSlaveAddr.TabIndex")));
			this.udSlaveAddr.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("udSlaveAddr.TextAlign")));
			this.udSlaveAddr.ThousandsSeparator = ((bool)(resources.GetObject("udSlaveAddr.ThousandsSeparator")));
			this.udSlaveAddr.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udSlaveAddr.UpDownAlign")));
			this.udSlaveAddr.Value = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this.udSlaveAddr.Visible = ((bool)(resources.GetObject("udSlaveAddr.Visible")));
			// 
			// lblwaring
			// 
			this.lblwaring.AccessibleDescription = resources.GetString("lblwaring.AccessibleDescription");
			this.lblwaring.AccessibleName = resources.GetString("lblwaring.AccessibleName");
			this.lblwaring.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblwaring.Anchor")));
			this.lblwaring.AutoSize = ((bool)(resources.GetObject("lblwaring.AutoSize")));
			this.lblwaring.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblwaring.Dock")));
			this.lblwaring.Enabled = ((bool)(resources.GetObject("lblwaring.Enabled")));
			this.lblwaring.Font = ((System.Drawing.Font)(resources.GetObject("lblwaring.Font")));
			this.lblwaring.Image = ((System.Drawing.Image)(resources.GetObject("lblwaring.Image")));
			this.lblwaring.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblwaring.ImageAlign")));
			this.lblwaring.ImageIndex = ((int)(resources.GetObject("lblwaring.ImageIndex")));
			this.lblwaring.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblwaring.ImeMode")));
			this.lblwaring.Location = ((System.Drawing.Point)(resources.GetObject("lblwaring.Location")));
			this.lblwaring.Name = "lblwaring";
			this.lblwaring.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblwaring.RightToLeft")));
			this.lblwaring.Size = ((System.Drawing.Size)(resources.GetObject("lblwaring.Size")));
			this.lblwaring.TabIndex = ((int)(resources.GetObject("lblwaring.TabIndex")));
			this.lblwaring.Text = resources.GetString("lblwaring.Text");
			this.lblwaring.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblwaring.TextAlign")));
			this.lblwaring.Visible = ((bool)(resources.GetObject("lblwaring.Visible")));
			// 
			// cbProduct
			// 
			this.cbProduct.AccessibleDescription = resources.GetString("cbProduct.AccessibleDescription");
			this.cbProduct.AccessibleName = resources.GetString("cbProduct.AccessibleName");
			this.cbProduct.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbProduct.Anchor")));
			this.cbProduct.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbProduct.BackgroundImage")));
			this.cbProduct.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbProduct.Dock")));
			this.cbProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbProduct.Enabled = ((bool)(resources.GetObject("cbProduct.Enabled")));
			this.cbProduct.Font = ((System.Drawing.Font)(resources.GetObject("cbProduct.Font")));
			this.cbProduct.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbProduct.ImeMode")));
			this.cbProduct.IntegralHeight = ((bool)(resources.GetObject("cbProduct.IntegralHeight")));
			this.cbProduct.ItemHeight = ((int)(resources.GetObject("cbProduct.ItemHeight")));
			this.cbProduct.Items.AddRange(new object[] {
														   resources.GetString("cbProduct.Items"),
														   resources.GetString("cbProduct.Items1")});
			this.cbProduct.Location = ((System.Drawing.Point)(resources.GetObject("cbProduct.Location")));
			this.cbProduct.MaxDropDownItems = ((int)(resources.GetObject("cbProduct.MaxDropDownItems")));
			this.cbProduct.MaxLength = ((int)(resources.GetObject("cbProduct.MaxLength")));
			this.cbProduct.Name = "cbProduct";
			this.cbProduct.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbProduct.RightToLeft")));
			this.cbProduct.Size = ((System.Drawing.Size)(resources.GetObject("cbProduct.Size")));
			this.cbProduct.TabIndex = ((int)(resources.GetObject("cbProduct.TabIndex")));
			this.cbProduct.Text = resources.GetString("cbProduct.Text");
			this.cbProduct.Visible = ((bool)(resources.GetObject("cbProduct.Visible")));
			this.cbProduct.SelectedIndexChanged += new System.EventHandler(this.Product_SelectedIndexChanged);
			// 
			// lbProduct
			// 
			this.lbProduct.AccessibleDescription = resources.GetString("lbProduct.AccessibleDescription");
			this.lbProduct.AccessibleName = resources.GetString("lbProduct.AccessibleName");
			this.lbProduct.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbProduct.Anchor")));
			this.lbProduct.AutoSize = ((bool)(resources.GetObject("lbProduct.AutoSize")));
			this.lbProduct.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbProduct.Dock")));
			this.lbProduct.Enabled = ((bool)(resources.GetObject("lbProduct.Enabled")));
			this.lbProduct.Font = ((System.Drawing.Font)(resources.GetObject("lbProduct.Font")));
			this.lbProduct.Image = ((System.Drawing.Image)(resources.GetObject("lbProduct.Image")));
			this.lbProduct.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbProduct.ImageAlign")));
			this.lbProduct.ImageIndex = ((int)(resources.GetObject("lbProduct.ImageIndex")));
			this.lbProduct.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbProduct.ImeMode")));
			this.lbProduct.Location = ((System.Drawing.Point)(resources.GetObject("lbProduct.Location")));
			this.lbProduct.Name = "lbProduct";
			this.lbProduct.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbProduct.RightToLeft")));
			this.lbProduct.Size = ((System.Drawing.Size)(resources.GetObject("lbProduct.Size")));
			this.lbProduct.TabIndex = ((int)(resources.GetObject("lbProduct.TabIndex")));
			this.lbProduct.Text = resources.GetString("lbProduct.Text");
			this.lbProduct.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbProduct.TextAlign")));
			this.lbProduct.Visible = ((bool)(resources.GetObject("lbProduct.Visible")));
			// 
			// MachineSIOControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lblwaring);
			this.Controls.Add(this.udSlaveAddr);
			this.Controls.Add(this.cbSeries);
			this.Controls.Add(this.lbInvertorModel);
			this.Controls.Add(this.bnDefault);
			this.Controls.Add(this.lbSlaveAddress);
			this.Controls.Add(this.cbProduct);
			this.Controls.Add(this.lbProduct);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "MachineSIOControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			((System.ComponentModel.ISupportInitialize)(this.udSlaveAddr)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Public Method Functions
		public override uint DoDataExchange(bool bSave)
		{

			short nModel = 0;
			bool bSmartPow = false;

			if (!bSave)
			{
				// A stored model of "129" gives 129 & 128 = 128, so product index 1; "005" gives 0
				// and index 0.
				if( (Int16.Parse((string)m_api[String.Format("[node],{0}","model")]) & 128) != 0) bSmartPow = true;
				if (!bSmartPow) this.cbProduct.SelectedIndex = 0;
				else this.cbProduct.SelectedIndex = 1;
			}
			else
			{
				// On save the product choice, not the stored model, decides which code list the
				// series is written with.
				if(this.cbProduct.SelectedIndex > 0) bSmartPow = true;			
			}
			if(!bSmartPow)
			{

				// Rewrites the stored model as three digits, e.g. "5" becomes "005", so it can
				// match an entry of the list below.
				nModel = Int16.Parse((string)m_api[String.Format("[node],{0}","model")]);
				m_api[String.Format("[node],{0}","model")] = String.Format("{0:000}",nModel);
				DDX_Combo(bSave,cbSeries,String.Format("[node],{0}","model"),new String[]{"000","001","002","003","004","005","006","007","008","009","010"});
			}
			else
			{
				DDX_Combo(bSave,cbSeries,String.Format("[node],{0}","model"),new String[]{ "128","129"});

			}
			// The address is limited to 1–255 by the up-down's range set in InitializeComponent.
			DDX_Text(bSave,this.udSlaveAddr,String.Format("[node],{0}",DefSlaveAddress));

			return 0;
		}
		private void Product_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		 
			int lProduct   = this.cbProduct.SelectedIndex;
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MachineSIOControl));

			// Skips a cleared selection and a reselection of the current product, which would
			// otherwise reset the series choice.
			if (lProduct == -1 || lProduct == m_lSelectedIndex)
				return;
		
			m_lSelectedIndex = lProduct;

			this.cbSeries.Items.Clear();

			if (lProduct == 0)
			{
				this.cbSeries.Items.AddRange(new object[] 
					{
						resources.GetString("cbSeries.Items"),
						resources.GetString("cbSeries.Items1"),
						resources.GetString("cbSeries.Items2"),
						resources.GetString("cbSeries.Items3"),
						resources.GetString("cbSeries.Items4"),
						resources.GetString("cbSeries.Items5"),
						resources.GetString("cbSeries.Items6"),
						resources.GetString("cbSeries.Items7"),
						resources.GetString("cbSeries.Items8"),
						resources.GetString("cbSeries.Items11"),
						resources.GetString("cbSeries.Items12")});
			} 
			else
			{
				this.cbSeries.Items.AddRange(new object[] 
					{
						resources.GetString("cbSeries.Items9"),
						resources.GetString("cbSeries.Items10")});
			} 

			// Puts the series on its first entry; on load, DDX_Combo then sets the stored one.
			this.cbSeries.SelectedIndex = 0;
		}
		#endregion

		private void bnDefault_Click(object sender, System.EventArgs e)
		{
			SetDefaultValue(true);
		}
	}
}
