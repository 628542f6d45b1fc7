// Stand-in for NativeToolbox's DialogKit: native dialogs are recorded; Answer(...) plays the user's tap and sends OnMessageBoxButtonClicked(string dialogId, string buttonText) or OnTextInputDialogClosed(string dialogId, bool bConfirmed, string inputText) to the receiver.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NativeToolbox
{
	public class DialogKit
	{
		public enum DialogIconType { Info, CollaborateFacebook }
		public enum BalloonDuration { Short }
		public enum UILayout { Top }

		public class Dialog
		{
			public string kind;		// "MessageBox", "TextInput" or "Balloon"
			public string dialogId;
			public string title;
			public string message;
			public string[] buttons;
		}

		public static Dialog Last;
		public static List<Dialog> Open = new List<Dialog>();

		public static void Reset()
		{
			Last = null;
			Open.Clear();
		}

		public static void CreateMessageBox(string dialogId, string title, string message, DialogIconType icon, string button1, string button2 = null, string button3 = null)
		{
			List<string> buttons = new List<string>();
			foreach (string b in new string[] { button1, button2, button3 })
				if (b != null) buttons.Add(b);
			Show(new Dialog { kind = "MessageBox", dialogId = dialogId, title = title, message = message, buttons = buttons.ToArray() });
		}

		public static void CreateTextInputDialog(string dialogId, string title, string message, DialogIconType icon)
		{
			Show(new Dialog { kind = "TextInput", dialogId = dialogId, title = title, message = message, buttons = new string[] { "OK", "Cancel" } });
		}

		public static void CreateMessageBalloon(string message, BalloonDuration duration, UILayout layout, int offsetX, int offsetY)
		{
			Last = new Dialog { kind = "Balloon", message = message, buttons = new string[0] };
			Debug.Log("DialogKit balloon: " + message);
		}

		static void Show(Dialog d)
		{
			Last = d;
			Open.Add(d);
			Debug.Log("DialogKit " + d.kind + " " + d.dialogId + ": " + d.title + " - " + d.message + " [" + string.Join(", ", d.buttons) + "]");
		}

		// The user taps a button of the topmost open dialog (for a text input, "OK" or "Cancel" after typing inputText).
		public static void Answer(string button, string inputText = null)
		{
			if (Open.Count == 0)
				throw new InvalidOperationException("DialogKit: no dialog is open");
			Dialog d = Open[Open.Count - 1];
			if (Array.IndexOf(d.buttons, button) < 0)
				throw new ArgumentException("DialogKit: dialog " + d.dialogId + " has no button " + button);
			Open.RemoveAt(Open.Count - 1);
			if (d.kind == "TextInput")
				NativePluginAgent.Deliver("OnTextInputDialogClosed", d.dialogId, button == "OK", inputText ?? "");
			else
				NativePluginAgent.Deliver("OnMessageBoxButtonClicked", d.dialogId, button);
		}
	}
}
