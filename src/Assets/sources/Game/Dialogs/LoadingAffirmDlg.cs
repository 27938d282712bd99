/*
 * Builds a confirmation panel from a UI package, fills its text from a parameter dictionary and
 * runs an optional callback when its button is clicked. init must run before show, because show
 * only works on the panel and children that init found. show sets the text, makes the panel full
 * screen, attaches it to the parent when one is given and hooks the click handler, which hide
 * removes. Clicking runs the callback and then hide(true), which disposes the panel, so init is
 * needed again before the next show.
 */
using System;
using System.Collections.Generic;
using FairyGUI;

namespace Assets.sources.Game.Dialogs
{
	public class LoadingAffirmDlg
	{
		private GComponent _uiPanel;

		public GTextField tfIntroduce;

		public GComponent btnAffirm;

		private string _record;

		private Action _affirmCallback;

		public void init()
		{
			this._uiPanel = UIPackage.CreateObject("loadingInnerUI", "affirmTips").asCom;
			if (this._uiPanel != null)
			{
				this.tfIntroduce = (GTextField)this._uiPanel.GetChild("tfIntroduce");
				this.btnAffirm = (GComponent)this._uiPanel.GetChild("btnAffirm");
			}
		}

		/// <summary>
		/// A null paramDict keeps the previous text and callback. A missing key resets that value
		/// to empty or null.
		/// </summary>
		public void show(Dictionary<string, object> paramDict, GComponent parent = null)
		{
			if (paramDict != null)
			{
				if (paramDict.ContainsKey("info"))
				{
					this._record = (string)paramDict["info"];
				}
				else
				{
					this._record = string.Empty;
				}
				if (paramDict.ContainsKey("affirmCallback"))
				{
					this._affirmCallback = (Action)paramDict["affirmCallback"];
				}
				else
				{
					this._affirmCallback = null;
				}
			}
			this.initView();
			if (this._uiPanel != null)
			{
				this._uiPanel.MakeFullScreen();
				if (parent != null)
				{
					parent.AddChild(this._uiPanel);
				}
			}
			if (this.btnAffirm != null)
			{
				this.btnAffirm.onClick.Add(this.onAffirm);
			}
		}

		public void hide(bool destroy = true)
		{
			if (this.btnAffirm != null)
			{
				this.btnAffirm.onClick.Remove(this.onAffirm);
			}
			if (this._uiPanel != null)
			{
				this._uiPanel.RemoveFromParent();
				// After destroy the panel and its children are null; init must run again.
				if (destroy)
				{
					this._uiPanel.Dispose();
					this._uiPanel = null;
					this.tfIntroduce = null;
					this.btnAffirm = null;
				}
			}
		}

		private void initView()
		{
			if (this.tfIntroduce != null)
			{
				this.tfIntroduce.text = this._record;
			}
		}

		private void onAffirm()
		{
			if (this._affirmCallback != null)
			{
				this._affirmCallback();
			}
			this.hide(true);
		}
	}
}
