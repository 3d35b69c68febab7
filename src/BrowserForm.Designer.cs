public sealed partial class BrowserForm
{
    #region Windowsフォーム デザイナで生成されたコード
    private void InitializeComponent()
    {
        this.webBrowser1 = new SilentBrowser();
        this.SuspendLayout();
        // 
        // webBrowser1
        // 
        this.webBrowser1.Location = new System.Drawing.Point(0, 0);
        this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
        this.webBrowser1.Name = "webBrowser1";
        this.webBrowser1.Size = new System.Drawing.Size(784, 561);
        this.webBrowser1.TabIndex = 0;
        // 
        // BrowserForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(784, 561);
        this.Controls.Add(this.webBrowser1);
        this.Name = "BrowserForm";
        this.Text = "株価チャート";
        this.ResumeLayout(false);

    }
    #endregion
}
