// Stand-in for NativeToolbox's MessagingKit: the e-mail composer is recorded, nothing is sent.
using UnityEngine;

namespace NativeToolbox
{
	public class MessagingKit
	{
		public class Email
		{
			public string body;
		}

		public static Email LastEmail;

		public static void Reset()
		{
			LastEmail = null;
		}

		public static void ShowEmailComposer(string to, string cc, string bcc, string subject, string body, string attachmentFilePath = null)
		{
			LastEmail = new Email { body = body };
			Debug.Log("MessagingKit e-mail composer: to " + to + ", subject " + subject);
		}
	}
}
