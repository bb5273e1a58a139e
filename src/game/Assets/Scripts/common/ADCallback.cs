//视频广告的回调，index 为 showVideo 传入的序号
public interface ADCallback
{
    /// <summary>
    /// The index lets one callback object tell apart several videos it asked for.
    /// </summary>
    void onVideoComplete(int index);
    void onVideoFailed(int index);
    void onVideoClose(int index);
    void onVideoShow(int index);
}
