/*
 * Keeps one shared retry panel, created lazily from the same package and component as the
 * force-update dialog. show stores the callback, sets the title and button text, and attaches the
 * panel to the loading dialog's root when that exists. Clicking hides the panel before running the
 * callback, so the callback may show it again. destroy disposes the panel so that the next show
 * rebuilds it.
 */
using System;
using Assets.sources.Game.Dialogs;
using Assets.sources.Game.Loading;
using FairyGUI;
using UnityEngine;

namespace MonoScript.Game.Dialogs
{
	public class RetryDialog
	{
		private static GComponent _uiPanel;

		private static Action _cb;

		private static GButton appBtn;

		private static GTextField labTitle;

		private static void initDialog()
		{
			// An existing panel is reused, and the button handler is added only when the panel is
			// created, so repeated shows do not stack handlers.
			if (RetryDialog._uiPanel != null)
			{
				return;
			}
			UIPackage.AddPackage("innerui/forceupdateUI");
			RetryDialog._uiPanel = UIPackage.CreateObject("forceupdateUI", "main").asCom;
			if (RetryDialog._uiPanel != null)
			{
				RetryDialog.appBtn = RetryDialog._uiPanel.GetChild("btnApply").asButton;
				RetryDialog.appBtn.onClick.Add(RetryDialog.onClickApply);
				RetryDialog.labTitle = RetryDialog._uiPanel.GetChild("title").asTextField;
			}
		}

		public static void show(string text = "", string btnText = "重试", Action cb = null)
		{
			// The callback is assigned before initDialog, so a null cb clears any earlier
			// callback.
			RetryDialog._cb = cb;
			RetryDialog.initDialog();
			if (RetryDialog._uiPanel != null)
			{
				RetryDialog.labTitle.text = text;
				RetryDialog.appBtn.title = btnText;
				LoadingDialog loadDialog = GameLoading.getLoadDialog();
				if (null != loadDialog && RetryDialog._uiPanel != null && loadDialog.getUIRoot() != null)
				{
					loadDialog.getUIRoot().AddChild(RetryDialog._uiPanel);
				}
			}
		}

		public static void hide()
		{
			if (RetryDialog._uiPanel != null)
			{
				RetryDialog._uiPanel.RemoveFromParent();
			}
		}

		private static void onClickApply()
		{
			RetryDialog.hide();
			if (RetryDialog._cb != null)
			{
				RetryDialog._cb();
			}
		}

		public static void destroy()
		{
			if (RetryDialog._uiPanel != null)
			{
				RetryDialog._uiPanel.Dispose();
				RetryDialog._uiPanel = null;
			}
		}
	}
}
