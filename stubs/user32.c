/* スタブ: Windows 以外で HotKeyRegistration を作れるようにする user32.dll の代わりです。
   RegisterHotKey と UnregisterHotKey は常に成功を返します。WM_HOTKEY を送ることはありません。 */
int RegisterHotKey(void *hWnd, int id, unsigned int modifiers, unsigned int key)
{
    return 1;
}

int UnregisterHotKey(void *hWnd, int id)
{
    return 1;
}
