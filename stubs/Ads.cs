// Stand-in for the game's ad services: no ad is shown and nothing goes over a network; each call
// only says through Debug.Log what was asked for.
using UnityEngine;

public class AdsMainManagerController
{
    public enum AdType
    {
        SELECTION,
        GP
    }
}

public class AdLoadWarning
{
    public static AdLoadWarning Instance = new AdLoadWarning();

    public void CallAdWarning(AdsMainManagerController.AdType type)
    {
        Debug.Log("Ad warning asked for: " + type);
    }
}

public class AdCallingHelper
{
    public static AdCallingHelper AdCallingHelper_ins = new AdCallingHelper();

    public void HideBigBanner()
    {
        Debug.Log("Big banner hidden");
    }
}
