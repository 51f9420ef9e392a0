/*
 * Wraps a native Android yes/no dialog: Create builds it, subscribes to its completion, and turns
 * the AndroidDialogResult into a true/false OnComplete callback.
 */
using System;
using UnityEngine;
namespace AlleTro
{
	public class Dialog
	{
		public Action<bool> OnComplete = delegate(bool a) {};
		public Dialog ()
		{
		}
		public static Dialog Create (string title, string message, string yes, string no)
		{
			Dialog d = new Dialog ();

			AndroidDialog ad = AndroidDialog.Create (title, message, yes, no);
			ad.OnComplete += d.OnDialogComplete;

			return d;
		}
		
		public void OnDialogComplete (AndroidDialogResult result)
		{
			// Any result other than YES reports false.
			if (result == AndroidDialogResult.YES) {
				OnComplete (true);
			} else {
				OnComplete (false);
			}
		}
	}
}
