/*
 * WebBrowser subclass that fills its parent, hides the context menu, records when the displayed
 * page finishes loading, and cancels every new-window request.
 */
using System.ComponentModel;
using System.Windows.Forms;

public sealed class SilentBrowser : WebBrowser
{
    public SilentBrowser()
    {
         // スクリプト エラーの表示を有効にする
        this.ScriptErrorsSuppressed = false;
    
        // WebBrowserコントローラのドッキングスタイルを指定
        this.Dock = DockStyle.Fill;

        // コンテキストメニュー（右クリックした場合に表示されるメニュー）を無効にする
        this.IsWebBrowserContextMenuEnabled = false;
    }

    #region プロパティ
    bool completeReadMe = false; // ページの読み込み完了を判定するフラグ
    #endregion

    #region イベント関連のメソッド
    // WebBrowserの読み込みが完了したとき（ナビゲーション終了時にReadyStateがCompleteになった場合）に発生するイベント
    protected override void OnDocumentCompleted(WebBrowserDocumentCompletedEventArgs e)
    {
        // 表示中のページの読み込みが完了したならフラグをtrueにする
        if (e.Url == this.Url) {
            // DocumentCompleted also fires for frames with their own URLs, so only the event for
            // the current top-level URL sets the flag.
            this.completeReadMe = true;
        }
    }

    // 新規ウィンドウを作成しようとした時に発生するイベント
    protected override void OnNewWindow(CancelEventArgs e)
    {
        // キャンセルして新規ウィンドウを作成させない
        e.Cancel = true;
    }
    #endregion
}
