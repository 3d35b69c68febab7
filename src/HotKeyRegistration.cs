/*
 * Registers one system-wide hotkey through a hidden Form's window handle and runs this.OnAccessed
 * when it is pressed. The nested window registers in its constructor, filters messages in WndProc
 * and unregisters in its Dispose, which the outer Dispose forwards to.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public sealed partial class HotKeyRegistration : IDisposable
{
    #region プロパティ
    private HotKeyWindow HotKey;
    private EventHandler Accessed;
    #endregion

    #region コンストラクタ
    public HotKeyRegistration(KeyModifiers mod, Keys vk)
    {
        this.HotKey = new HotKeyWindow(mod, vk, new ThreadStart(this.OnAccessed));
    }
    #endregion

    #region Disposeメソッド
    public void Dispose()
    {
        this.HotKey.Dispose();
    }
    #endregion

    #region ネストクラス
    sealed class HotKeyWindow : Form
    {
        #region Register/UnRegisterメソッド
        // 使用する外部関数
        // 登録
        [DllImport("user32.dll", EntryPoint = "RegisterHotKey", SetLastError = true)]
        static extern int Register(
            IntPtr hWnd,     // 各ウィンドウのハンドル
            int id,          // ホットキーの ID
            KeyModifiers modKey,        // 修飾キーのオプション
            Keys key         // 仮想キーを指定する
        );
         
        // 削除
        [DllImport("user32.dll", EntryPoint = "UnregisterHotKey")]
        static extern int UnRegister(
            IntPtr hWnd, // 各ウィンドウのハンドル
            int id       // ホットキーの ID
        );
        #endregion

        #region プロパティ
        /// <summary>
        /// The ID chosen in the constructor; WndProc and Dispose both rely on it.
        /// </summary>
        private int id;
        private ThreadStart action;
        #endregion

        #region コンストラクタ
        public HotKeyWindow(KeyModifiers modKey, Keys key, ThreadStart action)
        {
            // アクションの取得
            this.action = action;

            // 既に使用されている ID 以外
            //全範囲 (0 - 0xBFFF) から検索する
            for (int index = 0; index <= 0xBFFF; index++)
            {
                // ホットキー登録
                bool success = Register(this.Handle, index, modKey, key) != 0;

                // 登録に成功した場合
                if (success)
                {
                    // The first ID that registers is kept; if none succeeds, id keeps its default
                    // 0.
                    this.id = index;

                    break;
                }

                // 他のアプリケーションが同じキーの組み合わせを登録済み (1409) なら、どの ID でも失敗する
                if (Marshal.GetLastWin32Error() == 1409)
                {
                    // Stops the scan early, because none of the remaining IDs up to 0xBFFF can
                    // succeed for a combination held elsewhere.
                    break;
                }
            }
        }
        #endregion

        #region オーバーライドメソッド
        // オーバーライド（メッセージ処理部分）
        protected override void WndProc(ref Message message)
        {
            // Normal message handling runs first, then the hotkey message is matched by its
            // WParam, which carries the registered ID.
            base.WndProc(ref message);

            // ホットキーが押されたとき動作する
            if (message.Msg == 0x0312 &&
                (int)message.WParam == this.id)
            {
                this.action();
            }
        }

        // フォームが無効な場合にリソースを解放する
        protected override void Dispose(bool disposing)
        {
            // ホットキー登録解除
            UnRegister(
                this.Handle, // 各ウィンドウのハンドル
                id           // ホットキーの ID
            );

            // Unregistering uses this.Handle and id, so it has to run before base.Dispose destroys
            // the handle.
            base.Dispose(disposing);
        }
        #endregion
    }
    #endregion
}
