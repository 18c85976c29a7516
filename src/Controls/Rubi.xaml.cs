/*
 * A desktop character control shows a character image and creates its child panels (expression
 * list, calendar, options, dialog, ads, write, updater) inside LayoutRoot, each reporting its
 * state changes back here. An outside caller drives Tick, which advances the calendar, advances
 * the expression list only while nothing covers it, and counts idle ticks to trigger a character
 * swap or a standby look. IsShowState is the shared gate: most Show methods return early while any
 * panel or the menu is open, and non-alarm dialogs arriving then go to the NotifyManager queue.
 * When a panel hides, its handler calls ShowRubiMode(false) to bring the character back to full
 * view. Ads are slotted between expressions by a counter checked just before the expression list
 * hides.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Speech.Synthesis;
using Microsoft.Expression.Interactivity;
using Drabera.Logic;

namespace Drabera.Controls
{
	/// <summary>
	/// ルビMainユーザーコントロールです。
	/// </summary>
	public partial class Rubi : UserControl, IDisposable
	{
		#region Propertyキャラクタ
		/// <summary>
		/// Values 1 to 5 are appended to the image file name in SetCharacter, and BlindCharacter
		/// draws from that same range.
		/// </summary>
		public enum RubiCharacter : int
		{
			Fantasy = 1,
			Coy,
			Savage,
			Brain,
			Silly
		}

		/// <summary>
		/// The underlying value is the pixel width and height that makeCharacterSize applies to
		/// rubiCharacter.
		/// </summary>
		public enum RubiCharacterSize : int
		{
			Small = 128,
			Medium = 192,
			Big = 256
		}

		/// <summary>
		/// Member names are passed as strings to VisualStateUtilities.GoToState, so each must match
		/// a visual state defined on LayoutRoot.
		/// </summary>
		public enum RubiState : int
		{
			Enter,
			Leave,
			ShowMenu,
			HideMenu,
		}
		#endregion

		#region Eventデリゲート
		public event Action<Action> OnRequestSync;
		/// <summary>
		/// Raised after the menu has been switched to HideMenu, carrying the index of the pressed
		/// button.
		/// </summary>
		public event Action<int /* 0 ... エクスプレッション一覧 */ /* 1 ... 新しい投稿 */ /* 2 ... カレンダー */ /* 3 ... オプション設定 */ /* 4 ... 終了 */> OnSelectMenu;
		#endregion

		#region フィールド
		/// <summary>
		/// Counts expression hides since the last ad attempt; it must equal WaitAdsCounter exactly
		/// for an ad to be tried.
		/// </summary>
		private int _expressionIntervalCounter;
		private int WaitAdsCounter;
		/// <summary>
		/// Idle ticks; reset to 0 on any tick where IsShowState is true, so the waits count only
		/// uninterrupted idle time.
		/// </summary>
		private long _tickCounter;
		/// <summary>
		/// True while a super ad window is open; it blocks both ad display and the expression hide
		/// counting.
		/// </summary>
		private bool _stopAdsInterval;
		/// <summary>
		/// Lets the first switch into Enter pick a random character; cleared on that first use.
		/// </summary>
		private bool _autoReCharacter = true;
		private SuperAdsWindow _superAds;
		/// <summary>
		/// Static so the Speech property can expose it without an instance; each constructor
		/// replaces it and Dispose sets it to null.
		/// </summary>
		private static SpeechSynthesizer _speech;
		private Exp _expressions;
		private Calendar _calendar;
		private Options _options;
		private Dialog _dialog;
		private Ads _ads;
		private Write _write;
		private Updater _updater;
		private RubiState _rubiState;
		private RubiCharacter _character;
		private RubiCharacterSize _Size;
		#endregion

		#region クラス初期化
		/// <summary>
		/// InitializeComponent must run before LayoutRoot is used, and _speech must exist before
		/// setConfig sets its Rate.
		/// </summary>
		public Rubi()
		{
			// エクスプレッションメニューを表示するタイミングを少しだけズラす
			WaitAdsCounter = Config.NextAdsWait;

			// Starting in Leave means the first SetState(Enter) is not skipped by the equality
			// check.
			_rubiState = RubiState.Leave;

			this.InitializeComponent();

			// しゃべるロボットを作成
			_speech = new SpeechSynthesizer();

			// The calendar is created here, not on demand like the other panels, because Tick and
			// ShowCalendar use it without a null check.
			_calendar = new Calendar();
			_calendar.OnAlarm += _calendar_OnAlarm;
			_calendar.OnStateChanged += _calendar_OnStateChanged;
			LayoutRoot.Children.Add(_calendar);

			setConfig();
			NotifyManager.OnNotifyMessage += NotifyManager_OnNotifyMessage;
		}

		/// <summary>
		/// Marshalled to the UI thread; alarm is passed as true so the dialog bypasses the queue.
		/// An alarm at 09:05 with text "Meeting" shows "[アラーム：09:05]" on one line and "Meeting"
		/// below.
		/// </summary>
		private void _calendar_OnAlarm(string alarmText)
		{
			Dispatcher.BeginInvoke((Action)(() =>
			{
				ShowDialog(String.Format("[アラーム：{0}]\n{1}", DateTime.Now.ToString("HH:mm"), alarmText), null, true);
			}));
		}

		/// <summary>
		/// Only panels that have already been created are updated.
		/// </summary>
		public void UpdatePermissions()
		{
			if (_expressions != null)
			{
				_expressions.UpdatePermissions();
			}
			if (_write != null)
			{
				_write.UpdatePermissions();
			}
			if (_options != null)
			{
				_options.UpdatePermissions();
			}
		}

		/// <summary>
		/// Shown as a non-alarm dialog, so if anything is open ShowDialog puts it back on the
		/// NotifyManager queue.
		/// </summary>
		private void NotifyManager_OnNotifyMessage(NotifyManager.NotifyData notify)
		{
			Dispatcher.BeginInvoke((Action)(() =>
			{
				ShowDialog(notify.Msg, notify.Callback, false);

			}));
		}
		#endregion
		#region Stateプロパティ
		/// <summary>
		/// The setter ignores the assigned value: any assignment hides every open panel but leaves
		/// the menu state alone. The getter is true if any panel is shown or the menu is open.
		/// </summary>
		public bool IsShowState
		{
			set
			{
				if (_showExp) _expressions.State = Exp.ExpState.Hide;
				if (_showDialogCalendar) _calendar.State = Calendar.CalendarState.Hide;
				if (_showOptions) _options.State = Options.OptionsState.Hide;
				if (_showDialog) _dialog.State = Dialog.DialogState.Hide;
				if (_showAds) _ads.State = Ads.AdsState.Hide;
				if (_showWrite) _write.State = Write.WriteState.Hide;
				if (_showUpdater) _updater.State = Updater.UpdaterState.Hide;
			}
			get
			{
				return _showExp || _showDialogCalendar || _showOptions || _showDialog || _showAds || _showWrite || _showUpdater || this.State == RubiState.ShowMenu;
			}
		}
		#endregion

		#region Tickメソッド
		public void Tick()
		{
			// カレンダーの処理は実行
			_calendar.Tick();

			// 表示中のエクスプレッション一覧がある場合は実行
			if (!_showDialogCalendar && !_showOptions && !_showDialog && !_showAds && !_showWrite && !_showUpdater && State != RubiState.ShowMenu && _expressions != null)
			{
				_expressions.Tick();
			}

			// スタンバイタイマーをカウント
			if (!IsShowState)
			{
				this._tickCounter++;

				// お知らせをチェックする
				NotifyManager.Refresh();

				// 長い独り言を言うタイミングであったら実行
				if(this._tickCounter % Config.ReCharacterWait == 0)
				{
					this.charReturn();
				}
				// スタンバイモードのルビに戻るタイミングであったら実行
				else if (this._tickCounter % Config.StandbyWait == 0)
				{
					this.ShowRubiMode(true);
				}
			}
			else
				this._tickCounter = 0;
		}
		#endregion

		#region プロパティ　ステート
		#region ShowExpressionsプロパティ
		private bool _showExp
		{
			get
			{
				return _expressions != null && _expressions.State == Exp.ExpState.Show;
			}
		}
		#endregion
		#region ShowCalendarプロパティ
		private bool _showDialogCalendar
		{
			get
			{
				return _calendar != null && _calendar.State == Calendar.CalendarState.Show;
			}
		}
		#endregion

		#region ShowOptionsプロパティ
		private bool _showOptions
		{
			get
			{
				return _options != null && _options.State == Options.OptionsState.Show;
			}
		}
		#endregion

		#region ShowDialogプロパティ
		private bool _showDialog
		{
			get
			{
				return _dialog != null && _dialog.State == Dialog.DialogState.Show;
			}
		}
		#endregion

		#region ShowAdsプロパティ
		private bool _showAds
		{
			get
			{
				return _ads != null && _ads.State == Ads.AdsState.Show;
			}
		}
		#endregion

		#region ShowWriteプロパティ
		private bool _showWrite
		{
			get
			{
				return _write != null && _write.State == Write.WriteState.Show;
			}
		}
		#endregion
		#region ShowUpdaterプロパティ
		private bool _showUpdater
		{
			get
			{
				return _updater != null && _updater.State == Updater.UpdaterState.Show;
			}
		}
		#endregion
		#endregion

		#region RubiStateプロパティ
		/// <summary>
		/// Repeating the current state returns early, so the click sound and the visual transition
		/// are not replayed.
		/// </summary>
		public void SetState(RubiState state)
		{
			if (this._rubiState == state) return;
			this._rubiState = state;

			// Only the first Enter picks a random character; later random swaps come from
			// reCharacter.
			if (this._autoReCharacter && state == RubiState.Enter)
			{
				this._autoReCharacter = false;
				this.BlindCharacter();
			}
			else if(state == RubiState.ShowMenu)
			{
				Utility.PlaySound(Config.ClickSound, false);
			}

			VisualStateUtilities.GoToState(this.LayoutRoot, this._rubiState.ToString(), true);
		}

		public RubiState State
		{
			get
			{
				return this._rubiState;
			}
			set
			{
				SetState(value);
			}
		}
		#endregion

		#region Characterプロパティ
		public RubiCharacter Character
		{
			set
			{
				this.SetCharacter(value);
			}
			get
			{
				return this._character;
			}
		}
		#endregion

		#region CharacterSizeプロパティ
		public RubiCharacterSize CharacterSize
		{
			set
			{
				this.makeCharacterSize(value);
			}
			get
			{
				return this._Size;
			}
		}
		#endregion

		#region 隠れるルビの切り替え制御

		/// <summary>
		/// 独り言を始めます。
		/// </summary>
		private void charReturn()
		{
			// ステートが止まっている場合は独り言をしない
			if (this.IsShowState) return;

			//独り言を終了状態に遷移させる
			this.State = RubiState.Leave;

			// しばらくしたら、ランダムキャラを表示させて戻ってくる
			Runtime.CallAfter(Config.AfterReCharacterWait * 1000, this.reCharacter, false);
		}

		/// <summary>
		/// Runs after the delay set in charReturn; the new image is set before the Enter visual
		/// state plays.
		/// </summary>
		private void reCharacter()
		{
			this.BlindCharacter();
			this.State = RubiState.Enter;
		}
		#endregion

		#region SetCharacterメソッド
		private void SetCharacter(RubiCharacter value)
		{
			this._character = value;
			imgRubi.Source = new BitmapImage(new Uri(@"/Content/Image/Character/character" + (int)this._character + @".png", UriKind.RelativeOrAbsolute));
		}
		#endregion

		#region BlindCharacterメソッド
		/// <summary>
		/// Random.Next(1, 6) yields 1 to 5; a draw equal to the current character steps to a
		/// neighbour, 5 going to 4 and any other number going up by one, so the character always
		/// changes. With current 3 and a draw of 3, the result is 4. The right eye shows for 3, 4
		/// and 5; the left eye is hidden only for 2.
		/// </summary>
		private void BlindCharacter()
		{
			int characterNumber = Utility.Random.Next(1, 6);
			if ((int)this.Character == characterNumber) characterNumber = characterNumber == 5 ? characterNumber - 1 : characterNumber + 1;


			eyeRight.Visibility = characterNumber > 2 ? Visibility.Visible : Visibility.Hidden;
			eyeLeft.Visibility = characterNumber == 2 ? Visibility.Hidden : Visibility.Visible;

			this.SetCharacter((RubiCharacter)characterNumber);
		}
		#endregion

		#region makeCharacterSizeメソッド
		private void makeCharacterSize(RubiCharacterSize value)
		{
			// Skipping an unchanged size lets setConfig call this on every options change without
			// resizing.
			if (this._Size == value) return;
			this._Size = value;

			rubiCharacter.Width = (int)this._Size;
			rubiCharacter.Height = (int)this._Size;
		}
		#endregion

		#region ShowRubiModeメソッド
		/// <summary>
		/// show true puts the character into standby and stops blinking; false restores it and
		/// starts blinking. With HiddenRubi on, standby moves to Leave and restoring moves back to
		/// Enter; with it off, only the opacity changes, 0.7 in standby and 1 when restored.
		/// </summary>
		private void ShowRubiMode(bool show)
		{
			this.switchBlinkEyes(!show);

			// 自動消去でなおかつ表示中だった場合、次また表示されだしたら、消去する
			if (!show && Config.HiddenRubi && this.State == RubiState.Leave)
			{
				this.State = RubiState.Enter;
			}
			else if (show && Config.HiddenRubi && this.State != RubiState.Leave)
			{
				this.State = RubiState.Leave;
			}
			else if (!Config.HiddenRubi)
			{
				this.Opacity = show ? 0.7 : 1;
			}
		}
		#endregion
		#region switchBlinkEyesメソッド
		private void switchBlinkEyes(bool blink)
		{
			// 大きい場合は何もしない。
			if (this.CharacterSize == RubiCharacterSize.Big) return;

			// The "blink" resource must be a Storyboard in this control's resources; Big size
			// returns before it is looked up.
			var blinkStoryboard = this.Resources["blink"] as Storyboard;
			if (blink)
			{
				blinkStoryboard.Begin();
			}
			else
			{
				blinkStoryboard.Stop();
			}
		}
		#endregion

		#region メニュー繰るくる。。

		#region OnSelectMenu
		private void menuOnSelect(int target)
		{
			State = RubiState.HideMenu;

			OnSelectMenu(target);
		}
		#endregion

		#region メニュー Event
		private void btnExpressions_Click(object sender, RoutedEventArgs e)
		{
			this.menuOnSelect(0);
		}

		private void btnWrite_Click(object sender, RoutedEventArgs e)
		{
			this.menuOnSelect(1);
		}

		private void btnCalendar_Click(object sender, RoutedEventArgs e)
		{
			this.menuOnSelect(2);
		}

		private void btnConfig_Click(object sender, RoutedEventArgs e)
		{
			this.menuOnSelect(3);
		}

		private void btnExit_Click(object sender, RoutedEventArgs e)
		{
			this.menuOnSelect(4);
		}
		#endregion

		#endregion

		#region メニュー Show/Hide
		public void PopMenu()
		{
			// 他いたら実行しない。
			if (!this.IsShowState)
			{
				this.State = RubiState.ShowMenu;

				// Brings the character out of standby while the menu is open.
				ShowRubiMode(false);
			}

			// Runs even when the menu was not opened because something else is showing.
			Application.Current.MainWindow.Activate();
		}

		private void imgRubi_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			PopMenu();
		}

		private void MenuGrid_MouseLeave(object sender, MouseEventArgs e)
		{
			State = RubiState.HideMenu;
		}
		#endregion

		#region エクスプレッションモジュール

		#region ShowExpメソッド
		/// <summary>
		/// Created on first use and added last to LayoutRoot; with no argument the list advances to
		/// its next item, otherwise the given expression is shown.
		/// </summary>
		public void ShowExp(ExpressionManager.ExpressionData expToView = null)
		{
			if (IsShowState) return;

			if (_expressions == null)
			{
				_expressions = new Exp();
				_expressions.OnEditExp += _expressions_OnEditExp;
				_expressions.OnStateBeforeChange += _expressions_OnStateBeforeChange;
				_expressions.OnStateChanged += _expressions_OnStateChanged;
				_expressions.UpdateFonts();
				LayoutRoot.Children.Add(_expressions);
			}
			if (expToView == null)
			{
				_expressions.Next();
			}
			else
			{
				_expressions.ShowIt(expToView);
			}
		}

		/// <summary>
		/// The IsShowState setter closes open panels before ShowExp checks the same gate.
		/// </summary>
		public void ShowThisExpForce(ExpressionManager.ExpressionData expToView)
		{
			IsShowState = false;
			this.ShowExp(expToView);
		}

		/// <summary>
		/// Editing closes the list and opens the write panel in edit mode for that expression.
		/// </summary>
		private void _expressions_OnEditExp(ExpressionManager.ExpressionData exp)
		{
			IsShowState = false;
			this.ShowWrite(exp);
		}
		#endregion

		#region ShowCalendarメソッド
		public void ShowCalendar()
		{
			if (IsShowState) return;
			_calendar.State = Calendar.CalendarState.Show;
		}
		#endregion

		#region ShowOptionsメソッド
		public void ShowOptions()
		{
			if (IsShowState) return;
			if (_options == null)
			{
				_options = new Options();
				_options.OnStateChanged += _options_OnStateChanged;
				_options.OnRequestSync += _options_OnRequestSync;
				LayoutRoot.Children.Add(_options);
			}
			_options.State = Options.OptionsState.Show;
		}

		private void _options_OnRequestSync(Action onSynced)
		{
			OnRequestSync(onSynced);
		}
		#endregion

		#region ShowDialogメソッド
		/// <summary>
		/// Non-alarm messages are queued instead of shown while anything is open. Alarms close open
		/// panels and are always shown.
		/// </summary>
		public void ShowDialog(string msg, Action<bool> callback, bool alarm = false)
		{

			if (!alarm && IsShowState)
			{
				NotifyManager.NotifyData nd = new NotifyManager.NotifyData();
				nd.Msg = msg;
				nd.Callback = callback;

				NotifyManager.AddNotifyToQueue(nd);

				return;
			}
			else if (alarm)
			{
				IsShowState = false;
			}

			if (_dialog == null)
			{
				_dialog = new Dialog();
				_dialog.OnStateChanged += _dialog_OnStateChanged;
				LayoutRoot.Children.Add(_dialog);
			}
			_dialog.ShowDialog(msg, callback, alarm);
		}
		#endregion

		#region ShowAdsメソッド
		/// <summary>
		/// Returns true only when a normal ad was shown in the ads panel; it returns false when ads
		/// are stopped, when none is available, when the content is null, or when a super ad was
		/// opened in its own window.
		/// </summary>
		private bool showAds()
		{
			if (_stopAdsInterval)
			{
				return false;
			}

			AdsManager.AdsData ads;
			if (AdsManager.GetNext(out ads))
			{
				if (ads.Content == null) return false;

				if (ads.Super)
				{
					// スーパーアドは別のウインドウで出す。
					if (_superAds == null)
					{
						_superAds = new SuperAdsWindow();
						_superAds.Closed += _superAds_Closed;
					}
					_superAds.SetAds(ads);
					_superAds.Show();

					// Ads stay stopped until the super ad window closes.
					this._stopAdsInterval = true;
					return false;
				}
				else
				{
					if (_ads == null)
					{
						_ads = new Ads();
						_ads.OnStateChanged += _ads_OnStateChanged;

						// Only reached from the expressions handler, so the ads panel is inserted
						// just before _expressions and sits beneath it in LayoutRoot.
						int index = this.LayoutRoot.Children.IndexOf(_expressions);
						this.LayoutRoot.Children.Insert(index, _ads);
					}
					_ads.ShowIt(ads);
					return true;
				}

			}

			return false;
		}
		#endregion

		#region ShowWriteメソッド
		/// <summary>
		/// force skips the IsShowState gate; otherwise it returns false when something is open. The
		/// panel is created once and reused.
		/// </summary>
		private bool initWrite(bool force)
		{
			if(!force && IsShowState)
			{
				return false;
			}

			if (_write == null)
			{
				_write = new Write();
				_write.OnShowUserExp += _write_OnShowUserExp;
				_write.OnStateChanged += _write_OnStateChanged;
				LayoutRoot.Children.Add(_write);
			}

			return true;
		}
		public void ShowWrite(ExpressionManager.ExpressionData targetExp = null)
		{
			if (!initWrite(false)) return;

			if (targetExp != null)
			{
				_write.SetEditExpMode(targetExp);
			}
			else
			{
				_write.State = Write.WriteState.Show;
			}
		}
		#endregion

		#region ShowInboxメソッド
		public void ShowInbox()
		{
			// Forced, so the inbox opens even over other panels.
			if(!initWrite(true))
			{
				return;
			}
			_write.ShowInbox();
		}
		#endregion
		#region ShowUpdaterメソッド
		/// <summary>
		/// No IsShowState gate: the updater opens regardless of what else is showing.
		/// </summary>
		public void ShowUpdater(float targetVersion, string downloadUrl)
		{
			if(this._updater == null)
			{
				this._updater = new Updater();
				this._updater.OnStateChanged += _updater_OnStateChanged;
				LayoutRoot.Children.Add(this._updater);
			}
			_updater.UpdateNow(targetVersion, downloadUrl);
		}

		private void _updater_OnStateChanged(object sender, EventArgs e)
		{
			if(this._updater.State == Updater.UpdaterState.Hide)
			{
				this.ShowRubiMode(false);
			}
		}
		#endregion

		#region 閉じるまで、もうちょっと処理が必要な子
		private void _write_OnShowUserExp(ExpressionManager.ExpressionData exp)
		{
			this.ShowThisExpForce(exp);
		}
		#endregion

		#region Expressionsも、その他の子も、状態が変化したときの処理

		private void _write_OnStateChanged(object sender, EventArgs e)
		{
			if (this._write.State == Write.WriteState.Hide)
			{
				this.ShowRubiMode(false);
			}
		}

		#region Superアドが閉じられたときの処理
		private void _superAds_Closed(object sender, EventArgs e)
		{
			// Dropping the reference makes the next super ad create a new window, and ad counting
			// resumes.
			this._superAds = null;
			this._stopAdsInterval = false;
		}
		#endregion

		#region Calendarを表示しなおしたときの処理
		private void _calendar_OnStateChanged(object sender, EventArgs e)
		{
			if (this._calendar.State == Calendar.CalendarState.Hide)
			{
				this.ShowRubiMode(false);
			}
		}
		#endregion

		#region エクスプレッションを切り替える前のハンドラ処理
		/// <summary>
		/// The result goes back to Exp: false when an ad was shown, true otherwise. With
		/// NextAdsWait 3, three hides raise the counter to 3, so the check before the fourth hide
		/// matches, resets the counter to 0 and tries an ad.
		/// </summary>
		private bool _expressions_OnStateBeforeChange(Exp.ExpState newState)
		{
			if (!this._stopAdsInterval && newState == Exp.ExpState.Hide
				&& this._expressionIntervalCounter == this.WaitAdsCounter)
			{
				this._expressionIntervalCounter = 0;
				this.WaitAdsCounter = Config.NextAdsWait;

				if (this.showAds()) return false;
			}
			return true;
		}
		#endregion

		#region エクスプレッションを表示しなおしたときの処理
		private void _expressions_OnStateChanged(object sender, EventArgs e)
		{
			if (_expressions.State == Exp.ExpState.Hide)
			{
				if (!this._stopAdsInterval)
				{
					// Hides are not counted while a super ad is open, so the ad interval pauses
					// with it.
					this._expressionIntervalCounter++;
				}
				this.ShowRubiMode(false);
			}
		}
		#endregion

		#endregion

		#region モジュールを表示しなおしたときの処理
		private void _options_OnStateChanged(object sender, EventArgs e)
		{
			if (_options.State == Options.OptionsState.Hide)
			{
				this.ShowRubiMode(false);
			}
			// Closing the panel saves the settings, so fonts, size and speech rate are re-applied
			// on every state change, closing included.
			if (_expressions != null)
			{
				_expressions.UpdateFonts();
			}
			this.setConfig();
		}

		private void _dialog_OnStateChanged(object sender, EventArgs e)
		{
			if (_dialog.State == Dialog.DialogState.Hide)
			{
				this.ShowRubiMode(false);
			}
		}

		private void _ads_OnStateChanged(object sender, EventArgs e)
		{
			if (_ads.State == Ads.AdsState.Hide)
			{
				this.ShowRubiMode(false);
			}
			else
			{
				// When the ads panel is not hidden, the expression list is shown again alongside
				// it.
				_expressions.State = Exp.ExpState.Show;
			}
		}
		#endregion

		#endregion

		#region 関数取得・関数切り替え

		#region 音声合成
		public static SpeechSynthesizer Speech
		{
			get
			{
				return _speech;
			}
		}
		#endregion

		#region 設定をもとにルビをまるごと調整する
		/// <summary>
		/// Called at construction and on every options state change; the CharacterSize setter skips
		/// unchanged sizes.
		/// </summary>
		private void setConfig()
		{
			CharacterSize = Config.CharacterSize;
			_speech.Rate = Config.SpeakSpeed;
		}
		#endregion

		#endregion

		#region IDisposable メンバ
		/// <summary>
		/// Unsubscribes from the static NotifyManager event, cancels queued speech and releases the
		/// shared synthesizer; Speech returns null afterwards.
		/// </summary>
		public void Dispose()
		{
			NotifyManager.OnNotifyMessage -= NotifyManager_OnNotifyMessage;
			_speech.SpeakAsyncCancelAll();
			_speech.Dispose();
			_speech = null;
		}
		#endregion
	}
}
