// Stand-in for the Android native dialog plug-in: a dialog is printed and stays open until the host
// presses one of its buttons.
using System;

public enum AndroidDialogResult { YES, NO }

public class AndroidDialog
{
	/// <summary>The dialog open now, or null.</summary>
	public static AndroidDialog Current;
	public event Action<AndroidDialogResult> OnComplete;

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		Console.WriteLine("[Dialog] " + title + ": " + message + " [" + yes + "] [" + no + "]");
		return Current = new AndroidDialog();
	}

	/// <summary>Host: presses a button; the dialog closes.</summary>
	public void Press(AndroidDialogResult result)
	{
		Current = null;
		if (OnComplete != null) OnComplete(result);
	}
}

public class AndroidMessage
{
	/// <summary>The notice open now, or null.</summary>
	public static AndroidMessage Current;
	public event Action OnComplete;

	public static AndroidMessage Create(string title, string message, string ok)
	{
		Console.WriteLine("[Notice] " + title + ": " + message + " [" + ok + "]");
		return Current = new AndroidMessage();
	}

	/// <summary>Host: presses its button; the notice closes.</summary>
	public void Press()
	{
		Current = null;
		if (OnComplete != null) OnComplete();
	}
}
