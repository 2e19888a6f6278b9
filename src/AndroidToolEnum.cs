/// <summary>
/// Rewarded-video requests to the Android side; the int value goes out as text and comes back in
/// AndroidTool.AdSuccessCallBack.
/// </summary>
public enum AndroidToolEnum
{
    None = 0,
    VideoClick = 1
}
