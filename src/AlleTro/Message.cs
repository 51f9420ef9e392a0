/*
 * Forwards the completion of a native single-button Android message to OnComplete.
 */
using System;
using UnityEngine;
namespace AlleTro
{
	public class Message
	{
		/// <summary>
		/// The empty default lets OnMessageComplete invoke it with no subscribers.
		/// </summary>
		public Action OnComplete = delegate() {};
		public Message ()
		{
		}
		public static Message Create (string title, string content)
		{
			Message m = new Message ();
			
			AndroidMessage ad = AndroidMessage.Create (title, content, "Ok");
			ad.OnComplete += m.OnMessageComplete;
			
			return m;
		}
		
		public void OnMessageComplete ()
		{
			OnComplete ();
		}
	}
}
