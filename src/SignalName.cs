/*
 * Shows a dialog listing signal names read from the file at the owning DeviceControl's path, and
 * writes the chosen row's device type and address into that control's combo and address box. The
 * constructor saves the control's current device and address, then ControlInitialize fills the
 * list. The plain path copies the lines between a begin and an end marker; the servo path parses
 * tab-separated rows through ReadDeviceInfo and AddDeviceList. Selecting a row pushes its address
 * to the DeviceControl at once, so Cancel has to restore the saved values. Searches select the
 * next matching row, and resizing keeps the buttons and list aligned with the form's edges.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.IO;

namespace BradeVel.Drivers.GARNEREX_INVS
{
    /// <summary>
    /// SignalName の概要の説明です。
    /// </summary>
    public class SignalName : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox lbSignalName;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.Button btSearch;
        private System.Windows.Forms.Button btSelect;
        private System.Windows.Forms.Button btCancle;

        /// <summary>
        /// The device control's address when the dialog opened. Cancel restores it, and in servo
        /// mode it also supplies the bit suffix and the initial search key.
        /// </summary>
        private string oldstrAddress;
        /// <summary>
        /// The device type shown in the control's combo when the dialog opened; Cancel restores it.
        /// </summary>
        private string m_strOldDevice = "";
        /// <summary>
        /// Address and description of the last row parsed by ReadDeviceInfo, read by
        /// ServoControlInitialize right after each successful call.
        /// </summary>
        private string m_strAddress = "";
        private string m_strInfo = "";

        /// <summary>
        /// Form size at the last layout pass. ReferenceSizeChange moves controls by the difference
        /// from these values and then updates them.
        /// </summary>
        private int iWindowWidth;
        private int iWindowHeight;
        /// <summary>
        /// Design-time gap between the bottom of the list and the top of the Select button, kept as
        /// the minimum gap when the form shrinks.
        /// </summary>
        private int iFixedDistance;

        /// <summary>
        /// Open only during ServoControlInitialize, which must open it before calling
        /// ReadDeviceInfo.
        /// </summary>
        private StreamReader m_SReader;

        public ResourceManager m_resxString;

        /// <summary>
        /// Set after a load so that the next Paint scrolls the selected row to the top, once.
        /// </summary>
        private bool bRePaint;

        DeviceControl m_DeviceControl;

        /// <summary>
        ///  // デザイナ変数
        /// </summary>
        private System.ComponentModel.Container components;
        
        /// <summary>
        /// The saved values must be read before ControlInitialize runs. Loading selects a row, and
        /// the selection handler then overwrites the DeviceControl's address and device type.
        /// </summary>
        public SignalName(DeviceControl ctr)
        {
            InitializeComponent();
            m_DeviceControl = ctr;
            // 信号名設定画面呼出元の機種名とアドレスを保存
            oldstrAddress = m_DeviceControl.EditAddress.Text;
            m_strOldDevice = m_DeviceControl.ComboDeviceType.Text;

            // resourceファイル
            m_resxString = new System.Resources.ResourceManager("BradeVel.Drivers.GARNEREX_INVS.String", System.Reflection.Assembly.GetExecutingAssembly());

            // リソースファイルを読む
            // コントロールの初期化リソースファイルより作る
            ControlInitialize();
        }


        ///--------------------------------------------
        #region 作成処理
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナ生成のコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SignalName));
            this.lbSignalName = new System.Windows.Forms.ListBox();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.btSearch = new System.Windows.Forms.Button();
            this.btSelect = new System.Windows.Forms.Button();
            this.btCancle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbSignalName
            // 
            this.lbSignalName.AccessibleDescription = ((string)(resources.GetObject("lbSignalName.AccessibleDescription")));
            this.lbSignalName.AccessibleName = ((string)(resources.GetObject("lbSignalName.AccessibleName")));
            this.lbSignalName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSignalName.Anchor")));
            this.lbSignalName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lbSignalName.BackgroundImage")));
            this.lbSignalName.ColumnWidth = ((int)(resources.GetObject("lbSignalName.ColumnWidth")));
            this.lbSignalName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSignalName.Dock")));
            this.lbSignalName.Enabled = ((bool)(resources.GetObject("lbSignalName.Enabled")));
            this.lbSignalName.Font = ((System.Drawing.Font)(resources.GetObject("lbSignalName.Font")));
            this.lbSignalName.HorizontalExtent = ((int)(resources.GetObject("lbSignalName.HorizontalExtent")));
            this.lbSignalName.HorizontalScrollbar = ((bool)(resources.GetObject("lbSignalName.HorizontalScrollbar")));
            this.lbSignalName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSignalName.ImeMode")));
            this.lbSignalName.IntegralHeight = ((bool)(resources.GetObject("lbSignalName.IntegralHeight")));
            this.lbSignalName.ItemHeight = ((int)(resources.GetObject("lbSignalName.ItemHeight")));
            this.lbSignalName.Location = ((System.Drawing.Point)(resources.GetObject("lbSignalName.Location")));
            this.lbSignalName.Name = "lbSignalName";
            this.lbSignalName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSignalName.RightToLeft")));
            this.lbSignalName.ScrollAlwaysVisible = ((bool)(resources.GetObject("lbSignalName.ScrollAlwaysVisible")));
            this.lbSignalName.Size = ((System.Drawing.Size)(resources.GetObject("lbSignalName.Size")));
            this.lbSignalName.TabIndex = ((int)(resources.GetObject("lbSignalName.TabIndex")));
            this.lbSignalName.Visible = ((bool)(resources.GetObject("lbSignalName.Visible")));
            this.lbSignalName.DoubleClick += new System.EventHandler(this.lb_DoubleClick);
            this.lbSignalName.SelectedIndexChanged += new System.EventHandler(this.lb_SelectedIndexChange);
            // 
            // tbSearch
            // 
            this.tbSearch.AccessibleDescription = ((string)(resources.GetObject("tbSearch.AccessibleDescription")));
            this.tbSearch.AccessibleName = ((string)(resources.GetObject("tbSearch.AccessibleName")));
            this.tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tbSearch.Anchor")));
            this.tbSearch.AutoSize = ((bool)(resources.GetObject("tbSearch.AutoSize")));
            this.tbSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbSearch.BackgroundImage")));
            this.tbSearch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tbSearch.Dock")));
            this.tbSearch.Enabled = ((bool)(resources.GetObject("tbSearch.Enabled")));
            this.tbSearch.Font = ((System.Drawing.Font)(resources.GetObject("tbSearch.Font")));
            this.tbSearch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tbSearch.ImeMode")));
            this.tbSearch.Location = ((System.Drawing.Point)(resources.GetObject("tbSearch.Location")));
            this.tbSearch.MaxLength = ((int)(resources.GetObject("tbSearch.MaxLength")));
            this.tbSearch.Multiline = ((bool)(resources.GetObject("tbSearch.Multiline")));
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.PasswordChar = ((char)(resources.GetObject("tbSearch.PasswordChar")));
            this.tbSearch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tbSearch.RightToLeft")));
            this.tbSearch.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("tbSearch.ScrollBars")));
            this.tbSearch.Size = ((System.Drawing.Size)(resources.GetObject("tbSearch.Size")));
            this.tbSearch.TabIndex = ((int)(resources.GetObject("tbSearch.TabIndex")));
            this.tbSearch.Text = resources.GetString("tbSearch.Text");
            this.tbSearch.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("tbSearch.TextAlign")));
            this.tbSearch.Visible = ((bool)(resources.GetObject("tbSearch.Visible")));
            this.tbSearch.WordWrap = ((bool)(resources.GetObject("tbSearch.WordWrap")));
            this.tbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyDown);
            this.tbSearch.Leave += new System.EventHandler(this.tbSearch_Leave);
            this.tbSearch.Enter += new System.EventHandler(this.tbSearch_Enter);
            // 
            // btSearch
            // 
            this.btSearch.AccessibleDescription = ((string)(resources.GetObject("btSearch.AccessibleDescription")));
            this.btSearch.AccessibleName = ((string)(resources.GetObject("btSearch.AccessibleName")));
            this.btSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSearch.Anchor")));
            this.btSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btSearch.BackgroundImage")));
            this.btSearch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btSearch.Dock")));
            this.btSearch.Enabled = ((bool)(resources.GetObject("btSearch.Enabled")));
            this.btSearch.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btSearch.FlatStyle")));
            this.btSearch.Font = ((System.Drawing.Font)(resources.GetObject("btSearch.Font")));
            this.btSearch.Image = ((System.Drawing.Image)(resources.GetObject("btSearch.Image")));
            this.btSearch.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSearch.ImageAlign")));
            this.btSearch.ImageIndex = ((int)(resources.GetObject("btSearch.ImageIndex")));
            this.btSearch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btSearch.ImeMode")));
            this.btSearch.Location = ((System.Drawing.Point)(resources.GetObject("btSearch.Location")));
            this.btSearch.Name = "btSearch";
            this.btSearch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btSearch.RightToLeft")));
            this.btSearch.Size = ((System.Drawing.Size)(resources.GetObject("btSearch.Size")));
            this.btSearch.TabIndex = ((int)(resources.GetObject("btSearch.TabIndex")));
            this.btSearch.Text = resources.GetString("btSearch.Text");
            this.btSearch.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSearch.TextAlign")));
            this.btSearch.Visible = ((bool)(resources.GetObject("btSearch.Visible")));
            this.btSearch.Click += new System.EventHandler(this.btSearch_Click);
            // 
            // btSelect
            // 
            this.btSelect.AccessibleDescription = ((string)(resources.GetObject("btSelect.AccessibleDescription")));
            this.btSelect.AccessibleName = ((string)(resources.GetObject("btSelect.AccessibleName")));
            this.btSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSelect.Anchor")));
            this.btSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btSelect.BackgroundImage")));
            this.btSelect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btSelect.Dock")));
            this.btSelect.Enabled = ((bool)(resources.GetObject("btSelect.Enabled")));
            this.btSelect.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btSelect.FlatStyle")));
            this.btSelect.Font = ((System.Drawing.Font)(resources.GetObject("btSelect.Font")));
            this.btSelect.Image = ((System.Drawing.Image)(resources.GetObject("btSelect.Image")));
            this.btSelect.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelect.ImageAlign")));
            this.btSelect.ImageIndex = ((int)(resources.GetObject("btSelect.ImageIndex")));
            this.btSelect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btSelect.ImeMode")));
            this.btSelect.Location = ((System.Drawing.Point)(resources.GetObject("btSelect.Location")));
            this.btSelect.Name = "btSelect";
            this.btSelect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btSelect.RightToLeft")));
            this.btSelect.Size = ((System.Drawing.Size)(resources.GetObject("btSelect.Size")));
            this.btSelect.TabIndex = ((int)(resources.GetObject("btSelect.TabIndex")));
            this.btSelect.Text = resources.GetString("btSelect.Text");
            this.btSelect.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelect.TextAlign")));
            this.btSelect.Visible = ((bool)(resources.GetObject("btSelect.Visible")));
            this.btSelect.Click += new System.EventHandler(this.btSelect_Click);
            // 
            // btCancle
            // 
            this.btCancle.AccessibleDescription = ((string)(resources.GetObject("btCancle.AccessibleDescription")));
            this.btCancle.AccessibleName = ((string)(resources.GetObject("btCancle.AccessibleName")));
            this.btCancle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btCancle.Anchor")));
            this.btCancle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btCancle.BackgroundImage")));
            this.btCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btCancle.Dock")));
            this.btCancle.Enabled = ((bool)(resources.GetObject("btCancle.Enabled")));
            this.btCancle.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btCancle.FlatStyle")));
            this.btCancle.Font = ((System.Drawing.Font)(resources.GetObject("btCancle.Font")));
            this.btCancle.Image = ((System.Drawing.Image)(resources.GetObject("btCancle.Image")));
            this.btCancle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancle.ImageAlign")));
            this.btCancle.ImageIndex = ((int)(resources.GetObject("btCancle.ImageIndex")));
            this.btCancle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btCancle.ImeMode")));
            this.btCancle.Location = ((System.Drawing.Point)(resources.GetObject("btCancle.Location")));
            this.btCancle.Name = "btCancle";
            this.btCancle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btCancle.RightToLeft")));
            this.btCancle.Size = ((System.Drawing.Size)(resources.GetObject("btCancle.Size")));
            this.btCancle.TabIndex = ((int)(resources.GetObject("btCancle.TabIndex")));
            this.btCancle.Text = resources.GetString("btCancle.Text");
            this.btCancle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancle.TextAlign")));
            this.btCancle.Visible = ((bool)(resources.GetObject("btCancle.Visible")));
            this.btCancle.Click += new System.EventHandler(this.btCancle_Click);
            // 
            // SignalName
            // 
            this.AcceptButton = this.btSelect;
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScale = false;
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btCancle;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.btCancle);
            this.Controls.Add(this.btSelect);
            this.Controls.Add(this.btSearch);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.lbSignalName);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "SignalName";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.SizeChanged += new System.EventHandler(this.ReferenceSizeChange);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SignalName_Paint);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        ///--------------------------------------------

        public void ControlInitialize()
        {
            // 基本コントロール初期化

            if (m_DeviceControl.IsServoModel)
            {
                // SH-6nの時
                ServoControlInitialize();
                // The servo path does its own layout setup and loading, so the plain loading below
                // is skipped.
                return;
            }

            // 窓の初期化
            iWindowWidth = Width;
            iWindowHeight = Height;

            // 固定のオフセット計算
            Point pLB = lbSignalName.Location;
            Point pSelect = btSelect.Location;
            // For example, a list at Y 10 with height 200 and a Select button at Y 230 give a gap
            // of 20.
            iFixedDistance = pSelect.Y - pLB.Y - lbSignalName.Height;

            StreamReader SReader = null;
            try
            {
                // ファイルを開く
                SReader = File.OpenText(m_DeviceControl.path);
                string strLineBuf;
                string strBegin=null;
                string strEnd=null;
                // BitFlag chooses the marker pair with the -B suffix, so bit and word lists are
                // separate sections of the same file.
                if (m_DeviceControl.BitFlag)
                {
                    strBegin = "[SigData]-B";
                    strEnd = "[SigDataEnd]-B";
                }
                else
                {
                    strBegin = "[SigData]";
                    strEnd = "[SigDataEnd]";
                }
                // [sigdata]行確認
                while ((strLineBuf = SReader.ReadLine()) != strBegin)
                {
                    // If the begin marker is missing, the list stays empty and nothing is
                    // selected.
                    if (strLineBuf == null)
                    {
                        SReader.Close();
                        return;
                    }
                }
                int iSearch, iOffset, ii;
                // The end marker is required. Reaching end of file first gives a null line, and
                // the resulting exception ends loading in the catch below, which closes the file.
                while ((strLineBuf = SReader.ReadLine()) != strEnd)
                {
                    iOffset = 0;
                    while ((iSearch = strLineBuf.IndexOf('\t', iOffset)) >= 0)
                    {
                        for (ii = 9 - (iSearch - iOffset) % 9; ii > 0; ii--) strLineBuf = strLineBuf + "  ";
                        iOffset = iSearch + 1;
                    }
                    lbSignalName.Items.Add(strLineBuf);
                }
                SReader.Close();
                string strAddress = m_DeviceControl.EditAddress.Text;
                // With bInit true only each row's first nine characters are compared, so the
                // current address is matched against the address column. With no match, row 0 is
                // selected. Either selection fires lb_SelectedIndexChange, which writes that row's
                // address back.
                if (!SearchIdentifer(strAddress, true))
                {
                    lbSignalName.SelectedIndex = 0;
                }
                // 再描画フラグを立てる
                bRePaint = true;
            }
            catch
            {
                // エラー時個別ファイルオープン失敗は正常扱いで無処理
                if (SReader != null) SReader.Close();
            }
        }

        private void lb_SelectedIndexChange(object sender, System.EventArgs e)
        {
            // Servo rows use a different layout (type character, address, tab), so they are parsed
            // separately.
            if (m_DeviceControl.IsServoModel)
            {
                // SH6n
                ServoSelectedIndexChange(sender, e);
                return;
            }
            if (lbSignalName.SelectedItem == null)
            {
                // 再描画時空になる場合には処理しない
                return;
            }

            string strBuf = lbSignalName.SelectedItem.ToString();
            string strAddress = string.Empty;

            if (m_DeviceControl.BitFlag)
            {
                // For example, a bit row such as "A010.3 ..." has a dot at index 4 and yields
                // "A010.3". A row starting "A010 ..." yields "A010.0".
                if (strBuf.Substring(4, 1) == ".")
                {
                    // radix指定のある場合
                    strAddress = strBuf.Substring(0, 6);
                }
                else
                {
                    strAddress = strBuf.Substring(0, 4) + ".0";
                }
            }
            else
            {
                // Word rows use only the first four characters.
                strAddress = strBuf.Substring(0, 4);
            }
            // Invalidate followed by Update repaints the device control immediately, so the new
            // address shows while the dialog is still open.
            m_DeviceControl.EditAddress.Text = strAddress;
            m_DeviceControl.Invalidate();
            m_DeviceControl.Update();
        }
        /// 選択ボタン押下時
        private void btSelect_Click(object sender, System.EventArgs e)
        {
            // Re-applies the selected row to the DeviceControl, then closes. With no selection the
            // handler returns early and the address stays as last set.
            lb_SelectedIndexChange(sender, e);
            Close();	// このフォームを閉じる
        }
        /// 検索ボタン押下時
        private void btSearch_Click(object sender, System.EventArgs e)
        {
            // An empty search box gives a warning instead of a search. A search that finds nothing
            // leaves the selection where it was.
            if (tbSearch.Text.Length != 0)
            {
                if (!SearchIdentifer(tbSearch.Text, false))
                {
                    MessageBox.Show(this, m_resxString.GetString("SearchNone"),
                         m_resxString.GetString("TitleInfo"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show(this, m_resxString.GetString("WarnInput"),
                    m_resxString.GetString("TitleWarn"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// 取消ボタン押下時
        private void btCancle_Click(object sender, System.EventArgs e)
        {
            // 起動時の機種、アドレスに
            m_DeviceControl.ComboDeviceType.Text = m_strOldDevice;
            // Restores both values saved by the constructor, undoing any writes made by row
            // selections.
            m_DeviceControl.EditAddress.Text = oldstrAddress;
            m_DeviceControl.Invalidate();
            m_DeviceControl.Update();
            Close();	// このフォームを閉じる
        }

        //テキストボックスのキー処理
        private void tbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Return in the search box runs a search directly.
            if (e.KeyCode == Keys.Return)
            {
                btSearch_Click(sender, e);
            }
        }
        //検索領域ダブルクリック
        private void lb_DoubleClick(object sender, System.EventArgs e)
        {
            //セレクトボタンクリック処理を呼び出す
            Point ptMouse;
            try
            {
                // A double-click on empty space below the last row gets -1 from IndexFromPoint and
                // is ignored; only a hit on a row selects and closes. Any exception here is
                // swallowed.
                ptMouse = System.Windows.Forms.Control.MousePosition;
                ptMouse = lbSignalName.PointToClient(ptMouse);
                if (lbSignalName.IndexFromPoint(ptMouse) != -1)
                {
                    btSelect_Click(sender, e);
                }
            }
            catch
            {
            }

        }
        //文字列の検索
        //bInit trueでデバイス選択時の読み上げ falseで文字列検索
        private bool SearchIdentifer(string strKeyWord, bool bInit)
        {
            // In servo mode bInit is ignored, and the circular search handles both the initial
            // lookup and the Search button.
            if (m_DeviceControl.IsServoModel)
            {
                // SH-6nの時
                return ServoSearchIdentifer(strKeyWord);
            }
            //行バッファ文字列
            string strLineBuf;
            //検索済み行数
            int iOffset = 0;
            // A button search starts after the current row. An initial lookup starts at row 0
            // because iFindCount is -1.
            int iFindCount = -1;
            if (!bInit)
            {
                // 検索ボタン押下時には現行選択項目から
                iFindCount = lbSignalName.SelectedIndex;
            }
            //ビットステート用
            //アドレスを記憶する
            int iStore = 0;
            //一致した数
            int iBitCount = 0;

            // With 5 rows and row 2 selected, the first pass checks rows 3 and 4 and iFindCount
            // resets to -1. The second pass checks rows 0, 1 and 2 and stops when iOffset reaches
            // 5, so the selected row is checked last.
            do
            {
                for (int i = iFindCount + 1; i < lbSignalName.Items.Count && iOffset < lbSignalName.Items.Count; i++)
                {
                    iOffset++;
                    strLineBuf = (string)lbSignalName.Items[i];
                    strLineBuf = strLineBuf.ToUpper();
                    strKeyWord = strKeyWord.ToUpper();
                    if (bInit)
                    {
                        // 設定機種から初期化時にはbuf行に文字列が入っていて欲しくないため
                        strLineBuf = strLineBuf.Substring(0, 9);
                    }
                    if (strLineBuf.IndexOf(strKeyWord) != -1)
                    {
                        //見つかったら
                        lbSignalName.SetSelected(i, true);
                        return true;
                    }
                    else
                    {
                        // In bit mode, a row whose first four characters equal the keyword's is a
                        // fallback candidate. iStore keeps the last such row and iBitCount counts
                        // them.
                        if ((m_DeviceControl.BitFlag) && (strKeyWord.Length >= 4) && (strLineBuf.Length >= 4) && (strKeyWord.Substring(0, 4) == strLineBuf.Substring(0, 4)))
                        {
                            // bit信号でデバイスと番号だけで一致した時
                            // この時2つ以上一致する場合がある
                            // その場合には見つからなかったことにする
                            // 見つかる可能性のバッファ
                            iStore = i;
                            iBitCount++;
                        }
                    }
                }
                // The second pass restarts at row 0 and stops once Items.Count rows have been
                // examined, so each row counts once. An empty list exits after one empty pass.
                iFindCount = -1;
            } while (iOffset < lbSignalName.Items.Count);
            // For example, keyword "A010.3" with no full match and exactly one row starting "A010"
            // selects that row. If rows "A010.0" and "A010.1" both exist, the result is false.
            if (iBitCount == 1)
            {
                // 1つだけ一致か検証
                lbSignalName.SetSelected(iStore, true);
                return true;
            }
            //見つからなかったら
            return false;
        }
        /// <summary>
        /// Runs on every paint but acts only once per load, because bRePaint is cleared after
        /// scrolling.
        /// </summary>
        private void SignalName_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // 再表示時選択を最上部へ
            if (bRePaint)
            {
                // TopIndexで選択行を画面に表示できる
                lbSignalName.TopIndex = lbSignalName.SelectedIndex;
                // 再表示フラグクリア
                bRePaint = false;
            }
        }
        /// <summary>
        /// サイズ変更時に動作するLBとボタンの位置を調整する
        /// </summary>
        private void ReferenceSizeChange(object sender, EventArgs e)
        {
            // pWindow cancels out of each expression, so each control simply moves by the change
            // in form size since the last call. The search box and Select button move down only;
            // Search and Cancel move right and down. For example, growing the form 30 wider and 20
            // taller moves Cancel by (30, 20) and enlarges the list by 30 by 20.
            Point pWindow = this.Location;
            Point pItem = tbSearch.Location;
            Point pNew = new Point(pWindow.X + (pItem.X - pWindow.X),
                pWindow.Y + (pItem.Y - pWindow.Y) + this.Height - iWindowHeight);
            //キーワード
            tbSearch.Location = pNew;
            //選択
            pItem = btSelect.Location;
            pNew = new Point(pWindow.X + (pItem.X - pWindow.X),
                    pWindow.Y + (pItem.Y - pWindow.Y) + this.Height - iWindowHeight);
            btSelect.Location = pNew;
            //検索
            pItem = btSearch.Location;
            pNew = new Point(pWindow.X + (pItem.X - pWindow.X) + this.Width - iWindowWidth,
                pWindow.Y + (pItem.Y - pWindow.Y) + this.Height - iWindowHeight);
            btSearch.Location = pNew;
            //取消
            pItem = btCancle.Location;
            pNew = new Point(pWindow.X + (pItem.X - pWindow.X) + this.Width - iWindowWidth,
                pWindow.Y + (pItem.Y - pWindow.Y) + this.Height - iWindowHeight);
            btCancle.Location = pNew;
            lbSignalName.Width += (this.Width - iWindowWidth);
            lbSignalName.Height += (this.Height - iWindowHeight);
            pItem = lbSignalName.Location;
            pNew = btSelect.Location;
            // If the bottom of the list now sits closer to the Select button than the design-time
            // gap, its height is cut back to restore that gap.
            int iDistance = pNew.Y - pItem.Y - lbSignalName.Height;
            //キーワードとボタンの距離がタテに変化しないときは距離を保存する
            if (iDistance < iFixedDistance) lbSignalName.Height = pNew.Y - pItem.Y - iFixedDistance;
            // Storing the new size makes the next call apply only the further change.
            iWindowWidth = this.Width;
            iWindowHeight = this.Height;
            Invalidate();
        }

        /// <summary>
        /// Advances m_SReader to the next usable row before the [SigDataEnd] marker or end of file.
        /// A usable row has a tab and at least four characters before it. The text before the first
        /// tab becomes m_strAddress, and the text after the run of tabs becomes m_strInfo; other
        /// rows are skipped. Returns false at the marker or end of file, leaving both fields
        /// unchanged.
        /// </summary>
        public bool ReadDeviceInfo()
        {
            int iSearch = 0;
            string strLineBuf;
            bool bReadFlag = false;
            while ((strLineBuf = m_SReader.ReadLine()) != "[SigDataEnd]")
            {
                if (strLineBuf == null)
                {
                    // Nullの時は処理すぎ
                    break;
                }
                iSearch = strLineBuf.IndexOf("\t", 0);
                if (iSearch >= 0)
                {
                    // 信号名情報に異常がないか
                    m_strAddress = strLineBuf.Substring(0, iSearch);
                    if (m_strAddress.Length >= 4)
                    {
                        iSearch++;
                        while (strLineBuf.Substring(iSearch, 1) == "\t")
                        {
                            // タブを抜く
                            iSearch++;
                        }
                        m_strInfo = strLineBuf.Substring(iSearch);
                        bReadFlag = true;
                        break;
                    }
                }
            }
            return bReadFlag;
        }

        /// <summary>
        /// Joins address and info with a single tab, the separator that ServoSelectedIndexChange
        /// splits on.
        /// </summary>
        public void AddDeviceList(string strAddress, string strInfo)
        {
            // デバイスリストの1行を作成し、信号名リストに追加

            string strAdd = strAddress + "\t";

            strAdd += strInfo;

            lbSignalName.Items.Add(strAdd);

        }

        /// <summary>
        /// Must run before any servo search because it fills the list. The wait cursor is reset on
        /// each exit path.
        /// </summary>
        public void ServoControlInitialize()
        {
            // SH6nの初期化処理
            Cursor = System.Windows.Forms.Cursors.WaitCursor;

            int iSearch = -1;

            string strLineBuf = "";
            string strBuf2 = "";
            string strTyp = "";

            // 窓の初期化
            iWindowWidth = Width;
            iWindowHeight = Height;

            // 固定のオフセット計算(bit mem or word mem or d)
            Point pLB = lbSignalName.Location;
            Point pSelect = btSelect.Location;
            iFixedDistance = pSelect.Y - pLB.Y - lbSignalName.Height;

            try
            {
                // ファイルを開く
                if (File.Exists(m_DeviceControl.path) == false)
                {
                    // ファイルがなければ終了
                    Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }
                // The reader is kept in a field because ReadDeviceInfo reads from it.
                m_SReader = File.OpenText(m_DeviceControl.path);

                // [sigdata]行確認
                while ((strLineBuf = m_SReader.ReadLine()) != "[SigData]")
                {
                    if (strLineBuf == null)
                    {
                        m_SReader.Close();
                        Cursor = System.Windows.Forms.Cursors.Default;
                        return;
                    }
                }

                // デバイス情報の読み込み
                while (ReadDeviceInfo())
                {
                    // For the system group, only rows whose first character equals
                    // GARNEREX_INVS_SERVO_DEVICE_0 are listed. Other groups list every row.
                    if (m_DeviceControl.DevGroup == "guidsystemdevice")
                    {
                        // デバイス,システム情報
                        strBuf2 = m_strAddress.Substring(0, 1);
                        if (strBuf2 == m_DeviceControl.GARNEREX_INVS_SERVO_DEVICE_0)
                        {
                            AddDeviceList(m_strAddress, m_strInfo);
                        }
                    }
                    else
                    {
                        AddDeviceList(m_strAddress, m_strInfo);
                    }
                }
                m_SReader.Close();
                // 再描画フラグを立てる
                bRePaint = true;
                if (lbSignalName.Items.Count > 0)
                {
                    //最初に選択されている行を探す
                    strTyp = m_strOldDevice + oldstrAddress;
                    iSearch = strTyp.IndexOf(".", 0);
                    if (iSearch >= 0)
                    {
                        strTyp = strTyp.Substring(0, iSearch);
                    }
                    // SearchIdentifer routes to ServoSearchIdentifer here; with nothing selected
                    // yet it searches from row 0. If no row contains the key, SearchFirstAddress
                    // selects the first row that begins with the device type.
                    if (!SearchIdentifer(strTyp, true))
                    {
                        // JOGボタンなどでデバイス種から開いた場合など,
                        // デバイス,システムデバイスの時該当リストが設定されることがあるので、先頭がデバイスならアドレスは0とする
                        SearchFirstAddress(m_strOldDevice);
                    }
                }
                Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch
            {
                // エラー時個別ファイルオープン失敗は正常扱いで無処理
                if (m_SReader != null) m_SReader.Close();
                Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void ServoSelectedIndexChange(object sender, System.EventArgs e)
        {
            // 項目選択
            if (lbSignalName.SelectedIndex < 0)
            {
                return;
            }

            int intBuf = -1;
            string str_lb_type;
            string strAddress;

            string strBuf = (string)lbSignalName.SelectedItem;

            // The row's text before its first tab splits into a one-character device type and an
            // address. For example, row "A12\t..." with old address "5.3" in the bit group gives
            // type "A" and address "12.3". If the old address has no dot, the address becomes
            // "12.0"; other groups keep "12".
            str_lb_type = strBuf.Substring(0, strBuf.IndexOf("\t", 0));

            // デバイス種は先頭1文字として格納する
            m_DeviceControl.ComboDeviceType.Text = str_lb_type.Substring(0, 1);
            strAddress = str_lb_type.Substring(1);

            if (m_DeviceControl.DevGroup == "guibitdevice")
            {
                // ビットデバイスでは.以下があるかないかで処理を変える
                intBuf = oldstrAddress.IndexOf(".", 0);
                if (intBuf >= 0)
                {
                    // .以下がある場合にはそのまま使う
                    strAddress = strAddress + oldstrAddress.Substring(intBuf);
                }
                else
                {
                    // .以下がない場合には.0を補う
                    strAddress = strAddress + ".0";
                }
            }
            m_DeviceControl.EditAddress.Text = strAddress;
            m_DeviceControl.Invalidate();
            m_DeviceControl.Update();
        }

        private bool ServoSearchIdentifer(string strKeyWord)
        {
            //行バッファ文字列
            string strBuf;

            // 文字一致で見つかった場合はtrue

            int iCount;
            int iReadLine;
            int ii;

            // 文字列全て大文字化する
            strKeyWord = strKeyWord.ToUpper();

            // 全行数
            iCount = lbSignalName.Items.Count;

            // 現在選択行
            iReadLine = lbSignalName.SelectedIndex + 1;
            // The search starts on the row after the selection and wraps to 0 past the end. It
            // also starts at 0 when nothing is selected, since -1 + 1 = 0.
            if (iReadLine >= iCount)
            {
                // 探索終了時は先頭から
                iReadLine = 0;
            }

            // 選択行から全行探索
            for (ii = 0; ii < iCount; ii++)
            {
                // The loop makes iCount steps, so each row is visited once, from the start row
                // round to the row before it. For example, 5 rows with row 3 selected checks 4, 0,
                // 1, 2, 3. An empty list returns false without reading any row.
                strBuf = (string)lbSignalName.Items[iReadLine];
                // 文字列全て大文字化する
                strBuf = strBuf.ToUpper();

                if (strBuf.IndexOf(strKeyWord) != -1)
                {
                    // 検索キーワードが見つかったら
                    lbSignalName.SetSelected(iReadLine, true);
                    return true;
                }
                iReadLine = iReadLine + 1;
                if (iReadLine >= iCount)
                {
                    // 後半探索終了時は先頭から
                    iReadLine = 0;
                }
            }

            return false;
        }

        private bool SearchFirstAddress(string strDevice)
        {
            // 一致文字列で始まる行を選択

            // 行バッファ文字列
            string strBuf;

            int iCount;
            int ii;

            // 全行数
            iCount = lbSignalName.Items.Count;

            // 全行探索
            for (ii = 0; ii < iCount; ii++)
            {
                strBuf = (string)lbSignalName.Items[ii];

                // Matches only rows that start with strDevice, case-sensitively, unlike the
                // searches above; the first such row wins.
                if (strBuf.IndexOf(strDevice) == 0)
                {
                    // 検索キーワードが見つかったら
                    lbSignalName.SetSelected(ii, true);
                    return true;
                }
            }

            return false;
        }

        private void tbSearch_Enter(object sender, EventArgs e)
        {

            // While the search box has focus, Enter triggers Search instead of Select; leaving the
            // box puts Select back.
            AcceptButton = btSearch;
        }

        private void tbSearch_Leave(object sender, EventArgs e)
        {
            AcceptButton = btSelect;
        }
    }
}
