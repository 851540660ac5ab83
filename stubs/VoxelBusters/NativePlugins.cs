// Stand-in for the VoxelBusters native plug-in: the share sheet, the store link and the alert
// dialog. Each prints what it was asked; an alert stays open until the host answers it.
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace VoxelBusters.NativePlugins
{
	public enum eShareOptions { MESSAGE, MAIL, FB, TWITTER, WHATSAPP }

	public enum eShareResult { CLOSED, FAILED }
}

public class NPBinding
{
	public delegate void SharingCompletion(eShareResult _result);
	public delegate void AlertDialogCompletion(string _buttonPressed);

	public class SharingService
	{
		public void Share(string message, string url, byte[] image, eShareOptions[] excludedOptions, SharingCompletion onCompletion)
		{
			Device.Print("[share] " + message + " | " + url + " | image " + (image == null ? 0 : image.Length) + " bytes");
			onCompletion(eShareResult.CLOSED);
		}

		public void ShareImage(string message, Texture2D texture, eShareOptions[] excludedOptions, SharingCompletion onCompletion)
		{
			Share(message, null, texture.EncodeToPNG(), excludedOptions, onCompletion);
		}
	}

	public class UIService
	{
		internal AlertDialogCompletion open;
		internal string[] buttons;

		public void ShowAlertDialogWithMultipleButtons(string title, string message, string[] buttons, AlertDialogCompletion onCompletion)
		{
			Device.Print("[alert] " + title + ": " + message + string.Concat(buttons.Select(b => " [" + b + "]")));
			this.buttons = buttons;
			open = onCompletion;
		}

		/// <summary>Presses a button of the open alert; false when no alert has that button.</summary>
		public bool Answer(string button)
		{
			if (open == null || !buttons.Contains(button)) return false;
			AlertDialogCompletion callback = open;
			open = null;
			callback(button);
			return true;
		}
	}

	public class UtilityService
	{
		public void OpenStoreLink(string applicationID) { Device.Print("[store] " + applicationID); }
	}

	public static SharingService Sharing = new SharingService();
	public static UIService UI = new UIService();
	public static UtilityService Utility = new UtilityService();
}
