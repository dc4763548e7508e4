// Stand-in for the native "rate us" dialog plugin: Start prints the dialog and keeps it open until
// the host answers it with MobileNativeRateUs.Answer, which raises OnComplete.
using System;

public enum MNDialogResult
{
    RATED,
    DECLINED,
}

public class MobileNativeRateUs
{
    private static MobileNativeRateUs open;

    private readonly string title;
    private readonly string message;

    public event Action<MNDialogResult> OnComplete;

    /// <summary>Whether a dialog is open and waiting for an answer (host read).</summary>
    public static bool IsOpen { get { return open != null; } }

    public MobileNativeRateUs(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void SetAndroidAppUrl(string url)
    {
    }

    public void Start()
    {
        Console.WriteLine("[Rate dialog] " + title + " - " + message + " (rate / decline)");
        open = this;
    }

    /// <summary>Host call: answers the open dialog; false when none is open.</summary>
    public static bool Answer(MNDialogResult result)
    {
        MobileNativeRateUs dialog = open;
        if (dialog == null) return false;
        open = null;
        if (dialog.OnComplete != null) dialog.OnComplete(result);
        return true;
    }

    /// <summary>Closes any open dialog without an answer (a new scene or host).</summary>
    internal static void Reset()
    {
        open = null;
    }
}
