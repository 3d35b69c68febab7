/*
 * Modal one-line text prompt. OK or Enter copies the text into result and closes with OK, while
 * Cancel or Escape closes with Cancel and leaves result unchanged, so callers should read
 * GetResult only after an OK.
 */
using System;
using System.Windows.Forms;

public sealed class InputDialog : Form
{
    #region private変数
    private System.ComponentModel.IContainer components = null;
    private TextBox textBox1;
    private Button button1;
    private Button button2;
    private string result;
    #endregion

    #region コンストラクタ
    /// <summary>
    /// value only seeds the text box; result stays null until the user confirms.
    /// </summary>
    public InputDialog(string value)
    {
        this.InitializeComponent();
        this.textBox1.Text = value;
    }
    #endregion

    #region Disposeメソッド
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Windowsフォーム デザイナで生成されたコード
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputDialog));
        this.textBox1 = new System.Windows.Forms.TextBox();
        this.button1 = new System.Windows.Forms.Button();
        this.button2 = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // textBox1
        // 
        this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.textBox1.Location = new System.Drawing.Point(12, 12);
        this.textBox1.Name = "textBox1";
        this.textBox1.Size = new System.Drawing.Size(189, 22);
        this.textBox1.TabIndex = 0;
        this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
        // 
        // button1
        // 
        this.button1.Location = new System.Drawing.Point(47, 44);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(67, 25);
        this.button1.TabIndex = 1;
        this.button1.Text = "OK";
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Click += new System.EventHandler(this.button1_Click);
        this.button1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.button1_KeyDown);
        // 
        // button2
        // 
        this.button2.Location = new System.Drawing.Point(134, 44);
        this.button2.Name = "button2";
        this.button2.Size = new System.Drawing.Size(67, 25);
        this.button2.TabIndex = 1;
        this.button2.Text = "Cancel";
        this.button2.UseVisualStyleBackColor = true;
        this.button2.Click += new System.EventHandler(this.button2_Click);
        // 
        // Add
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(216, 78);
        this.Controls.Add(this.button2);
        this.Controls.Add(this.button1);
        this.Controls.Add(this.textBox1);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Add";
        this.ShowInTaskbar = false;
        this.Text = "銘柄入力";
        this.Shown += new System.EventHandler(this.Add_Shown);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Add_KeyDown);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    #region 入力結果
    public string GetResult()
    {
        return this.result;
    }

    public void SetResult(string value)
    {
        this.result = value;
    }
    #endregion

    #region イベント関連のメソッド
    private void button1_Click(object sender, EventArgs e)
    {
        this.SetResult(this.textBox1.Text);
        // Setting DialogResult closes a modal dialog and makes ShowDialog return this value.
        this.DialogResult = DialogResult.OK;
    }

    private void button2_Click(object sender, EventArgs e)
    {
        this.DialogResult = DialogResult.Cancel;
    }

    private void textBox1_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            this.SetResult(this.textBox1.Text);
            this.DialogResult = DialogResult.OK;
        }
        if (e.KeyCode == Keys.Escape)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }

    /// <summary>
    /// Enter on the OK button confirms the same way as a click or Enter in the text box.
    /// </summary>
    private void button1_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            this.SetResult(this.textBox1.Text);
            this.DialogResult = DialogResult.OK;
        }
    }

    private void Add_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }

    // 親ウィンドウの位置に表示する
    private void Add_Shown(object sender, EventArgs e)
    {
        // Owner must be set, as with ShowDialog(owner); otherwise this.Owner is null and the
        // handler throws.
        this.SetDesktopLocation(this.Owner.Location.X, this.Owner.Location.Y);
    }
    #endregion
}
