/*
 * Shows a panel whose apply button opens the stored URL with Application.OpenURL; nothing here
 * removes the panel. Both methods load the package and create a fresh panel on each call,
 * overwriting the static URL and panel reference. showForceDlg attaches the panel to GRoot, while
 * showForceDlgEx attaches it to the given parent or leaves it unattached when that is null.
 */
using FairyGUI;
using UnityEngine;

namespace MonoScript.Game.Dialogs
{
	public class ForceUpdateDlg
	{
		private static GComponent _uiPanel;

		private static string _targetUrl;

		public static void showForceDlg(string targetUrl)
		{
			ForceUpdateDlg._targetUrl = targetUrl;
			UIPackage.AddPackage("innerui/forceupdateUI");
			ForceUpdateDlg._uiPanel = UIPackage.CreateObject("forceupdateUI", "main").asCom;
			if (ForceUpdateDlg._uiPanel != null)
			{
				GComponent btnApply = ForceUpdateDlg._uiPanel.GetChild("btnApply").asButton;
				btnApply.onClick.Add(ForceUpdateDlg.onClickApply);
				GRoot.inst.AddChild(ForceUpdateDlg._uiPanel);
			}
		}

		public static void showForceDlgEx(string targetUrl, GComponent parent)
		{
			ForceUpdateDlg._targetUrl = targetUrl;
			UIPackage.AddPackage("innerui/forceupdateUI");
			ForceUpdateDlg._uiPanel = UIPackage.CreateObject("forceupdateUI", "main").asCom;
			if (ForceUpdateDlg._uiPanel != null)
			{
				GComponent btnApply = ForceUpdateDlg._uiPanel.GetChild("btnApply").asButton;
				btnApply.onClick.Add(ForceUpdateDlg.onClickApply);
				if (parent != null)
				{
					parent.AddChild(ForceUpdateDlg._uiPanel);
				}
			}
		}

		private static void onClickApply()
		{
			Application.OpenURL(ForceUpdateDlg._targetUrl);
		}
	}
}
