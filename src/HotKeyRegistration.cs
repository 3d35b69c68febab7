using System;

public sealed partial class HotKeyRegistration
{
    #region Accessedイベント
    public void AddAccessed(EventHandler handler)
    {
        EventHandler originalRef;
        EventHandler newRef;
        do
        {
            originalRef = this.Accessed;
            newRef = (EventHandler)Delegate.Combine(originalRef, handler);
        }
        while ((object)originalRef != (object)System.Threading.Interlocked.CompareExchange(ref this.Accessed, newRef, originalRef));
    }

    public void RemoveAccessed(EventHandler handler)
    {
        EventHandler originalRef;
        EventHandler newRef;
        do
        {
            originalRef = this.Accessed;
            newRef = (EventHandler)Delegate.Remove(originalRef, handler);
        }
        while ((object)originalRef != (object)System.Threading.Interlocked.CompareExchange(ref this.Accessed, newRef, originalRef));
    }

    // ホットキーが押されたときに呼ばれる
    private void OnAccessed()
    {
        if (this.Accessed != null)
        {
            this.Accessed(this, EventArgs.Empty);
        }
    }
    #endregion
}
