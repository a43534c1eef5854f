/*
 * Root view holding the four lottery panels. Init fills any reference not assigned in the
 * inspector with the first matching component under this object, inactive children included.
 * ReturnAnyViewGameObjectActive reports whether any panel is currently active in the hierarchy.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace RedLottery {
	public class LotteryView : View
	{
		[SerializeField]
		WelcomeView _welcomeView;
		[SerializeField]
		HomeView _homeView;
		[SerializeField]
		HistoryView _historyView;
		[SerializeField]
		RuleView _ruleView;

		public WelcomeView welcomeView { get { return this._welcomeView; } }
		public HomeView homeView { get { return this._homeView; } }
		public HistoryView historyView { get { return this._historyView; } }
		public RuleView ruleView { get { return this._ruleView; } }

		/// <summary>
		/// The true argument lets the lookup find panels that start inactive.
		/// </summary>
		public void Init () {
			if (_welcomeView == null) {
				_welcomeView = this.GetComponentInChildren<WelcomeView> (true);
			}

			if (_homeView == null) {
				_homeView = this.GetComponentInChildren<HomeView> (true);
			}

			if (_historyView == null) {
				_historyView = this.GetComponentInChildren<HistoryView> (true);
			}

			if (_ruleView == null) {
				_ruleView = this.GetComponentInChildren<RuleView> (true);
			}
		}

		/// <summary>
		/// Checks the panels in a fixed order and stops at the first active one. False means all
		/// four are hidden.
		/// </summary>
		public bool ReturnAnyViewGameObjectActive()
		{
			if (welcomeView.gameObject.activeInHierarchy)
			{
				return true;
			}

			if (homeView.gameObject.activeInHierarchy)
			{
				return true;
			}

			if (historyView.gameObject.activeInHierarchy)
			{
				return true;
			}

			if (ruleView.gameObject.activeInHierarchy)
			{
				return true;
			}

			return false;
		}
	}
}
