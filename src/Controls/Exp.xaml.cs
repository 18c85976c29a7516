/*
 * Code-behind for a WPF user control that shows one expression as two text blocks (en and fa),
 * animates between the Show and Hide visual states, and hides itself after a countdown. Tick is
 * called from outside: while hidden it calls Next every Config.NextExpWait ticks, and while shown
 * every third quiet tick runs SetControlVisibility, which may fade the toolbar and then asks
 * DoPercentageTick whether to hide. ShowIt loads an expression and sets State to Show; when the
 * Show storyboard completes, Start either speaks en or fills pbarTime from 0 to 100, and the end
 * of that animation leads back to DoPercentageTick. Words under the mouse can be highlighted and
 * opened in a popup to speak, copy, translate or search. Translation and speech results arrive
 * through GoogleAPI and Rubi.Speech events, and a visible Waiting overlay both marks a pending
 * request and blocks hiding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Expression.Interactivity;
using Drabera.Logic;

namespace Drabera.Controls
{
	/// <summary>
	/// Code behind for the Exp control
	/// </summary>
	public partial class Exp
	{
		#region ExpBackgroundMode (Enum)

		/// <summary>
		/// Background mode for Expression
		/// </summary>
		public enum ExpBackgroundMode
		{
			Color,
			Image
		}

		#endregion

		#region ExpState (Enum)

		/// <summary>
		/// State of Expression
		/// </summary>
		public enum ExpState
		{
			Show,
			Hide,
		}

		#endregion

		#region Props And Events

		/// <summary>
		/// Raw texts from SetText, without the padding spaces added to txtEN and txtFA; speaking
		/// and translating the whole expression read en.
		/// </summary>
		private string en, fa;

		/// <summary>
		/// Set by the ExpGrid mouse enter and leave handlers; while true, Tick holds
		/// percentageCounter at zero and DoPercentageTick will not hide the control.
		/// </summary>
		private bool _mouseIsOver;
		/// <summary>
		/// Counts shown ticks with no mouse over the grid and no waiting; it returns to zero on
		/// hover, on leave, while hidden, and in SetControlVisibility once it reaches a multiple of
		/// 3.
		/// </summary>
		private int percentageCounter;
		/// <summary>
		/// Counts hidden ticks and is zeroed on every shown tick, so the wait before Next starts
		/// again after each showing; with NextExpWait 5, Next runs on the fifth hidden tick.
		/// </summary>
		private int stateCounter;
		/// <summary>
		/// Made true only when the Show storyboard completes and false in FinalizeControl; it gates
		/// toolbar auto-hide and word highlighting, so no word can be picked while the show
		/// animation is still running.
		/// </summary>
		private bool CanAutoHide;

		/// <summary>
		/// Expression on screen; the rating handlers and ShowRateUI dereference it, so they rely on
		/// ShowIt having run first.
		/// </summary>
		private ExpressionManager.ExpressionData _exp;
		/// <summary>
		/// One-step history: Next moves the current expression here and PrevExp consumes and clears
		/// it, so Prev can go back only one step.
		/// </summary>
		private ExpressionManager.ExpressionData _prevExp;

		/// <summary>
		/// Backing field for State; it starts as Hide and is changed only inside ChangeState, after
		/// OnStateBeforeChange approves.
		/// </summary>
		private ExpState _state;
		/// <summary>
		/// Word range found by FindMyPos under the mouse; the word popup's speak, copy, find and
		/// translate buttons all read its Text.
		/// </summary>
		private TextRange _myTextRange;

		/// <summary>
		/// Raised before state of control changed
		/// </summary>
		public event Func<ExpState, bool> OnStateBeforeChange;

		/// <summary>
		/// Raised after state of control changed
		/// </summary>
		public event EventHandler OnStateChanged;

		/// <summary>
		/// Raised when user request to show edit expression dialog.
		/// </summary>
		public event Action<ExpressionManager.ExpressionData> OnEditExp;

		#endregion

		#region BackgroundMode property

		/// <summary>
		/// Background mode of expression
		/// </summary>
		private ExpBackgroundMode BackgroundMode
		{
			get
			{
				// Any non-null fill on the image layer counts as image mode; SetBackground sets
				// that fill, and UpdatePermissions and the remove button clear it, and the
				// highlight colours depend on the result.
				return (ExpBackgroundImage.Fill == null) ? ExpBackgroundMode.Color :
					ExpBackgroundMode.Image;
			}
		}

		#endregion

		#region State property

		/// <summary>
		/// State of control (hide or show)
		/// </summary>
		public ExpState State
		{
			get { return _state; }
			// Every assignment goes through ChangeState, even with an unchanged value; assigning
			// Hide while already hidden still plays the click sound before the same-state check
			// returns.
			set { ChangeState(value); }
		}

		#endregion

		#region DisableStateChange property

		/// <summary>
		/// While true, ChangeState stops after the Hide sound and result fade; btnSelectImage_Click
		/// sets it for as long as the file dialog is open.
		/// </summary>
		private bool _disableStateChange;
		/// <summary>
		/// Enable or disable state changing
		/// </summary>
		public bool DisableStateChange
		{
			get { return _disableStateChange; }
			set { _disableStateChange = value; }
		}

		#endregion

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public Exp()
		{
			en = string.Empty;
			fa = string.Empty;
			// Starting hidden means the first ShowIt goes through a real Hide-to-Show change,
			// which attaches Storyboard_Completed and so starts the countdown.
			_state = ExpState.Hide;

			InitializeComponent();

			ExpGrid.Visibility = Visibility.Hidden;

			// The GoogleAPI handlers below marshal their work through Dispatcher.BeginInvoke
			// before touching controls.
			GoogleAPI.OnSpeakOK += GoogleAPIOnOnSpeakOK;
			GoogleAPI.OnSpeakError += GoogleAPIOnOnSpeakError;
			GoogleAPI.OnTranslateCompleted += GoogleAPIOnOnTranslateCompleted;

			// speech_SpeakCompleted restarts the countdown after any utterance, including a single
			// spoken word.
			Rubi.Speech.SpeakCompleted += speech_SpeakCompleted;

			// The checkbox holds the inverse of Config.AutoClose, and chkNoClose_Checked writes it
			// back inverted.
			chkNoClose.IsChecked = !Config.AutoClose;
			colorPickerBackColor.SelectedColor = Config.BackgroundColor;
			colorPickerForeColor.SelectedColor = Config.ForegroundColor;
			// Setting the slider here raises its ValueChanged handler before load; the IsLoaded
			// check there keeps this value from being written back to Config.
			sldBackImageOpacity.Value = Config.BackgroundImageOpacity;


			// Both rating controls run the same steps, and either one refreshes both through
			// ShowRateUI.
			Rating.OnUserRated += Rating_OnUserRated;
			RatingInAuthorInfo.OnUserRated += RatingInAuthorInfo_OnUserRated;

			// For VIP accounts this also loads the background image saved in Config.
			UpdatePermissions();
		}

		/// <summary>
		/// Rating from the author popup; same steps as Rating_OnUserRated, but the value comes from
		/// RatingInAuthorInfo.
		/// </summary>
		void RatingInAuthorInfo_OnUserRated(object sender, EventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);

			_exp.Rate = RatingInAuthorInfo.RatingValue;
			_exp.UserRated = true;

			// User expressions and the other expressions are rated through separate
			// ExpressionManager calls that take the same ID field.
			if (_exp.IsUserExp)
			{
				ExpressionManager.RateUserExp(_exp.ID, _exp.Rate);
			}
			else
			{
				ExpressionManager.RateExp(_exp.ID, _exp.Rate);
			}

			ShowRateUI();
		}

		/// <summary>
		/// Records the value on _exp, marks it rated, stores it, then ShowRateUI locks both
		/// controls when the account may rate.
		/// </summary>
		void Rating_OnUserRated(object sender, EventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);

			_exp.Rate = Rating.RatingValue;
			_exp.UserRated = true;

			if (_exp.IsUserExp)
			{
				ExpressionManager.RateUserExp(_exp.ID, _exp.Rate);
			}
			else
			{
				ExpressionManager.RateExp(_exp.ID, _exp.Rate);
			}

			ShowRateUI();
		}

		/// <summary>
		/// Copies _exp.Rate into both controls; the int cast drops any fraction, so a rate of 3.7
		/// would show as 3.
		/// </summary>
		private void ShowRateUI()
		{
			RatingInAuthorInfo.RatingValue = (int)_exp.Rate;
			Rating.RatingValue = (int)_exp.Rate;

			// UserRated locks the controls only when the account may rate; otherwise they keep the
			// disabled state set by UpdatePermissions.
			if (Config.Account.AllowRate)
			{
				Rating.IsEnabled = !_exp.UserRated;
				RatingInAuthorInfo.IsEnabled = Rating.IsEnabled;
			}

			string typeText = string.Empty;
			if (_exp.IsUserExp)
			{
				// For user expressions, a positive ExpTypeID uses the shared type name and
				// anything else the free-text UserExpTypeName.
				typeText = (_exp.ExpTypeID > 0) ? ExpressionManager.GetExpressionTypeName(_exp.ExpTypeID) : _exp.UserExpTypeName;
			}
			else
			{
				typeText = ExpressionManager.GetExpressionTypeName(_exp.ExpTypeID);
			}

			// A positive From shows the account name; otherwise user expressions show
			// Resources.User and all others Resources.Operator.
			lblAuthorInfo.Text =
				string.Format(Properties.Resources.ExpressionInfo, typeText,
				_exp.From > 0 ? _exp.FromAccountName : _exp.IsUserExp ? Properties.Resources.User : Properties.Resources.Operator,
				_exp.CreateDatePersian);

			// Three outcomes: no permission gives the no-permission text, permission and not yet
			// rated gives the question, and permission and already rated gives an empty message.
			lblUserRateMsg.Text = (Config.Account.AllowRate) ?
				RatingInAuthorInfo.IsEnabled ? Properties.Resources.HowMuchDoYouLikeThisExpression : string.Empty : Properties.Resources.YouHaventPermissionRateThisExpression;
		}

		#endregion

		#region Tick

		/// <summary>
		/// One second timer to control the state of exp control
		/// </summary>
		public void Tick()
		{
			if (State == ExpState.Hide)
			{
				percentageCounter = 0;

				stateCounter++;
				// With NextExpWait 10, Next runs on the 10th hidden tick; the counter keeps
				// growing across further hidden ticks, so the 20th would trigger again.
				if (stateCounter % Config.NextExpWait == 0)
				{
					Next();
				}

			}
			else
			{
				stateCounter = 0;

				// Hovering or waiting restarts the count, so the auto-hide checks run only after
				// three quiet ticks in a row.
				if (_mouseIsOver || Waiting.Visibility == Visibility.Visible)
				{
					percentageCounter = 0;
					return;
				}

				percentageCounter++;

				if (percentageCounter % 3 == 0)
				{
					SetControlVisibility();
				}
			}
		}

		#endregion

		#region UpdatePermissions

		/// <summary>
		/// Update UI according to Account
		/// </summary>
		public void UpdatePermissions()
		{
			// An empty account loses the colour buttons; only VIP unlocks the background image,
			// word picking and search, and editing follows AllowReview.
			btnForeColor.IsEnabled = !Config.Account.IsEmpty;
			btnBackColor.IsEnabled = !Config.Account.IsEmpty;
			btnBackImage.IsEnabled = Config.Account.VIP;
			// The hand cursor marks words as clickable; txtEN_MouseMove switches it back to the
			// arrow while speech or GoogleAPI is busy.
			txtEN.Cursor = (Config.Account.VIP) ? Cursors.Hand : Cursors.Arrow;
			txtFA.Cursor = (Config.Account.VIP) ? Cursors.Hand : Cursors.Arrow;
			btnFind.IsEnabled = Config.Account.VIP;
			btnEdit.IsEnabled = Config.Account.AllowReview;

			Rating.IsEnabled = Config.Account.AllowRate;
			RatingInAuthorInfo.IsEnabled = Rating.IsEnabled;

			// Non-VIP accounts lose any image background at once, which also turns BackgroundMode
			// back to Color.
			if (Config.Account.VIP)
			{
				SetBackground(Config.BackgroundImage, Config.BackgroundImageMode);
			}
			else
			{
				ExpBackgroundImage.Fill = null;
				btnRemoveImage.Visibility = Visibility.Hidden;
			}
		}

		#endregion

		#region ChangeState

		private void ChangeState(ExpState value)
		{
			// A visible Waiting overlay blocks hiding completely, so a pending translate, speak or
			// find keeps the control open until SetWaiting(false).
			if (value == ExpState.Hide && Waiting.Visibility == Visibility.Visible)
			{
				return;
			}

			if (value == ExpState.Hide)
			{
				Utility.PlaySound(Config.ClickSound);
			}

			// When results are showing, the first Hide only fades them out and returns without
			// changing state, so a second close is needed to really hide.
			if (value == ExpState.Hide)
			{
				if (txtTranslateResult.Visibility == Visibility.Visible ||
					lstFAFindResult.Visibility == Visibility.Visible ||
					lstENFindResult.Visibility == Visibility.Visible)
				{
					var st = (Storyboard)Resources["OnHideTranslateStoryboard"];
					// The handler is taken off the storyboard before it is added, so st_Completed
					// runs once per fade-out however often the results are hidden.
					st.Completed -= st_Completed;
					st.Completed += st_Completed;
					st.Begin();
					return;
				}
			}

			// This is checked after the result fade, so even while state changes are disabled, a
			// Hide request can still dismiss results.
			if (DisableStateChange) return;

			// state is same
			if (_state == value) return;

			// cancel change state
			if (!OnStateBeforeChange(value)) return;

			// set new state
			_state = value;

			// raise state changed
			OnStateChanged(this, null);


			if (value == ExpState.Show)
			{
				Utility.PlaySound(Config.ClickSound);
				// The box grows to fit the new text before the Show state begins; SetText skips
				// the resize while hidden.
				ResizeHeightAnimation();

				// initialize what state to go
				var stateName = _state.ToString();

				// Visual state group 0 of LayoutRoot must contain a state named exactly like the
				// ExpState value, because the same name is passed to GoToState below.
				var group = VisualStateUtilities.GetVisualStateGroups(LayoutRoot)[0] as VisualStateGroup;
				var state = group.States.Cast<VisualState>().
					Where(s => s.Name == stateName).FirstOrDefault();
				// The handler is taken off the storyboard before it is added, so Start runs once
				// per Show however often the control is shown.
				state.Storyboard.Completed -= Storyboard_Completed;
				state.Storyboard.Completed += Storyboard_Completed;
			}
			// if hiding expression
			else
			{
				// FinalizeControl cancels requests and speech, closes popups and shrinks the box
				// before the Hide transition starts.
				FinalizeControl();
			}

			VisualStateUtilities.GoToState(LayoutRoot, _state.ToString(), true);
		}

		/// <summary>
		/// Runs when the result fade-out ends: it clears both find lists, the translation text and
		/// the error panel, closes every popup, and resizes the box to the remaining text.
		/// </summary>
		private void st_Completed(object sender, EventArgs e)
		{
			(sender as ClockGroup).Completed -= st_Completed;
			txtTranslateResult.Text = "";
			lstFAFindResult.ItemsSource = null;
			lstENFindResult.ItemsSource = null;
			GridError.Visibility = Visibility.Hidden;
			AnyPopupIsOpen = false;
			ResizeHeightAnimation();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// The countdown has reached its end; DoPercentageTick decides whether the control hides
		/// now.
		/// </summary>
		private void Clock_Completed(object sender, EventArgs e)
		{
			(sender as AnimationClock).Completed -= Clock_Completed;
			DoPercentageTick();
		}

		/// <summary>
		/// After a 500 ms delay, either the whole en text is spoken, so the countdown is driven by
		/// speech progress and completion, or pbarTime fills directly.
		/// </summary>
		private void Start()
		{
			Runtime.CallAfter(500, () =>
				{
					if (Config.AutoSpeak)
					{
						SpeakAsync(en, false, Config.UseGoogleSpeech);
					}
					else
					{
						// At 10 frames per second; with ShowExpWait 8 the ring fills in 8 seconds,
						// and Clock_Completed then checks whether to hide.
						var anim = new DoubleAnimation(0, 100, TimeSpan.FromSeconds(Config.ShowExpWait));
						Timeline.SetDesiredFrameRate(anim, 10);
						anim.Completed += Clock_Completed;
						pbarTime.BeginAnimation(Common.CircularProgressBar.PercentageProperty, anim);
					}
				});
		}

		/// <summary>
		/// The Show transition has finished: the countdown starts and the toolbar and word
		/// highlighting become active.
		/// </summary>
		private void Storyboard_Completed(object sender, EventArgs e)
		{
			(sender as Clock).Completed -= Storyboard_Completed;
			Start();
			CanAutoHide = true;
		}

		/// <summary>
		/// Stops speech and clears highlights left from the previous expression before replacing
		/// the text and rating UI.
		/// </summary>
		public void ShowIt(ExpressionManager.ExpressionData exp)
		{
			Rubi.Speech.SpeakAsyncCancelAll();
			ClearHighlight();

			_exp = exp;
			SetText(_exp.EN, _exp.FA);

			btnPrev.IsEnabled = (_prevExp != null);

			ShowRateUI();

			// When already shown no transition happens, so Start is called directly to restart the
			// countdown; otherwise Start waits for the Show storyboard to complete.
			if (State == ExpState.Show)
			{
				Start();
			}
			else
			{
				State = ExpState.Show;
			}
		}

		/// <summary>
		/// On the very first call _exp is still null, so the Prev button stays disabled after it.
		/// </summary>
		public void Next()
		{
			_prevExp = _exp;
			ShowIt(ExpressionManager.GetNext());
		}

		/// <summary>
		/// _prevExp is cleared and not set to the outgoing expression, so Prev cannot be pressed
		/// twice in a row and the expression left behind is not kept.
		/// </summary>
		private void PrevExp()
		{
			if (_prevExp == null) return;

			var prev = _prevExp;
			_prevExp = null;

			ShowIt(prev);
		}

		public void SetText(string en, string fa)
		{
			this.en = en;
			this.fa = fa;

			// Both sides are shown again first, so only the sides empty in this call stay collapsed.
			txtEN.Visibility = txtFA.Visibility = ExpSep.Visibility = Visibility.Visible;
			if (string.IsNullOrEmpty(this.en))
			{
				txtEN.Visibility = Visibility.Collapsed;
				ExpSep.Visibility = Visibility.Collapsed;
			}

			if (string.IsNullOrEmpty(this.fa))
			{
				txtFA.Visibility = Visibility.Collapsed;
				ExpSep.Visibility = Visibility.Collapsed;
			}

			// Padding is added only to the displayed text. It also puts a delimiter after the last
			// word, which FindMyPos needs to find the end of that word.
			txtEN.Text = this.en + "  ";
			txtFA.Text = this.fa + "   ";

			// Forces a layout pass so that ExpStack.ActualHeight already reflects the new text
			// when ResizeHeightAnimation reads it.
			this.UpdateLayout();

			if (State == ExpState.Show)
			{
				ResizeHeightAnimation();
			}
		}

		#endregion

		#region ResizeHeightAnimation

		/// <summary>
		/// Resize height of exp box exactaly to show box borders around stackpanel
		/// </summary>
		private void ResizeHeightAnimation()
		{
			// The target height is the stack height plus a fixed 84; a 120-high stack gives 204.
			// Because ExpBox.Height returns the held animated value, an unchanged stack skips the
			// animation.
			if (ExpBox.Height == ExpStack.ActualHeight + 34 + 50)
			{
				return;
			}

			// The scrollbar appears only when the target exceeds MaxHeight; a target of 204
			// against a MaxHeight of 180 shows it.
			ExpScrollViewer.VerticalScrollBarVisibility = (ExpStack.ActualHeight + 34 + 50 > ExpBox.MaxHeight) ?
				ScrollBarVisibility.Visible : ScrollBarVisibility.Hidden;

			Runtime.CallAfter(10, () =>
			{
				// Every resize animates from 200 rather than from the current height, so the box
				// first jumps to 200 and then eases out to the target over one second.
				var anim = new DoubleAnimation(200, ExpStack.ActualHeight + 34 + 50, TimeSpan.FromSeconds(1));
				anim.EasingFunction = new CircleEase() { EasingMode = EasingMode.EaseOut };

				ExpBox.BeginAnimation(HeightProperty, anim);
			});
		}

		#endregion

		#region FinalizeControl

		/// <summary>
		/// Tear-down on Hide: it cancels the GoogleAPI request, closes popups, blocks auto-hide,
		/// cancels speech and stops the countdown before shrinking the box.
		/// </summary>
		private void FinalizeControl()
		{
			GoogleAPI.CancelAsync();
			AnyPopupIsOpen = false;
			CanAutoHide = false;

			Rubi.Speech.SpeakAsyncCancelAll();

			StopPercentageAnimation();
			// hide toolbar

			if (ExpToolbar.Visibility == Visibility.Visible)
			{
				var animToolbar = (Storyboard)Resources["animHideToolbar"];
				animToolbar.Begin();
			}

			Runtime.CallAfter(10, () =>
			{
				// Shrinks from the full computed height back to 200; HideAnimation_Completed then
				// resets the scrollbar and the Waiting overlay.
				var anim = new DoubleAnimation(ExpStack.ActualHeight + 34 + 50, 200, TimeSpan.FromSeconds(1));
				anim.Completed += HideAnimation_Completed;
				anim.EasingFunction = new CircleEase() { EasingMode = EasingMode.EaseInOut };

				ExpBox.BeginAnimation(HeightProperty, anim);
			});
		}

		/// <summary>
		/// Waiting is cleared only once the shrink finishes, and all three waiting storyboards are
		/// stopped, so a reopened control starts without a stale overlay.
		/// </summary>
		private void HideAnimation_Completed(object sender, EventArgs e)
		{
			(sender as AnimationClock).Completed -= HideAnimation_Completed;
			ExpScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
			Waiting.Visibility = Visibility.Hidden;
			var animWait = (Storyboard)Resources["animHideWaiting"];
			animWait.Stop();
			animWait = (Storyboard)Resources["animWaitForController"];
			animWait.Stop();
			animWait = (Storyboard)Resources["animWaitForConnectToInternet"];
			animWait.Stop();
		}

		#endregion

		#region ClearHighlight

		/// <summary>
		/// Remove word highlights from txtEN and txtFA
		/// </summary>
		private void ClearHighlight()
		{
			// Reapplies each block's own Background and Foreground to its whole content, which
			// overwrites any per-word highlight left by mouse move or speech progress.
			var tr = new TextRange(txtEN.ContentStart, txtEN.ContentEnd);
			tr.ApplyPropertyValue(TextBlock.BackgroundProperty, txtEN.Background);
			tr.ApplyPropertyValue(TextBlock.ForegroundProperty, txtEN.Foreground);

			tr = new TextRange(txtFA.ContentStart, txtFA.ContentEnd);
			tr.ApplyPropertyValue(TextBlock.BackgroundProperty, txtFA.Background);
			tr.ApplyPropertyValue(TextBlock.ForegroundProperty, txtFA.Foreground);
		}

		#endregion

		#region UpdateFonts

		/// <summary>
		/// Update fonts of txtEn and txtFA
		/// </summary>
		public void UpdateFonts()
		{
			// An empty configured name falls back to a font embedded in the application package;
			// both text blocks use the same fallback face.
			var fn = (!string.IsNullOrEmpty(Config.EnFontName)) ?
				new FontFamily(Config.EnFontName) :
				null;

			if (fn != null)
			{
				txtEN.FontFamily = fn;
			}
			else
			{
				txtEN.FontFamily = new FontFamily(new Uri("pack://application:,,,/Drabera;component/Controls/Fonts/"), "./#PT SANS LARGE");
			}

			var ff = (!string.IsNullOrEmpty(Config.FaFontName)) ?
				new FontFamily(Config.FaFontName) :
				null;

			if (ff != null)
			{
				txtFA.FontFamily = ff;
			}
			else
			{
				txtFA.FontFamily = new FontFamily(new Uri("pack://application:,,,/Drabera;component/Controls/Fonts/"), "./#PT SANS LARGE");
			}

			// Sizes are applied in every case, and the layout pass keeps the measured heights
			// current for the next resize.
			txtEN.FontSize = Config.EnFontSize;
			txtFA.FontSize = Config.FaFontSize;

			this.UpdateLayout();
		}

		#endregion

		#region SetBackground

		/// <summary>
		/// An empty or missing file returns with nothing changed, and any exception is swallowed;
		/// if loading the image throws, the old fill and Config.BackgroundImage stay as they were.
		/// </summary>
		public void SetBackground(string filename, Stretch mode)
		{
			try
			{
				if (string.IsNullOrEmpty(filename)) return;
				if (!File.Exists(filename)) return;

				var brush =
					new ImageBrush(new BitmapImage(new Uri(filename, UriKind.RelativeOrAbsolute)));
				brush.TileMode = TileMode.None;
				brush.Stretch = mode;
				ExpBackgroundImage.Fill = brush;

				// Radio buttons mirror the mode; any mode other than None or UniformToFill, such
				// as Uniform, checks rdMoedFill.
				if (mode == Stretch.None)
				{
					rdMoedNone.IsChecked = true;
				}
				else
					if (mode == Stretch.UniformToFill)
					{
						rdModeUniformToFill.IsChecked = true;
					}
					else
					{
						rdMoedFill.IsChecked = true;
					}

				// Fill was just set, so BackgroundMode is Image here and the remove button becomes
				// visible.
				btnRemoveImage.Visibility = (this.BackgroundMode == ExpBackgroundMode.Image) ?
					Visibility.Visible : Visibility.Hidden;

				// The file name is saved only after the brush and the radio buttons have been
				// updated.
				Config.BackgroundImage = filename;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Does nothing without an image brush; otherwise it changes the stretch of the brush in
		/// place and saves the mode.
		/// </summary>
		private void ChangeBackgroundMode(Stretch mode)
		{
			var brush = ExpBackgroundImage.Fill as ImageBrush;
			if (brush == null) return;

			brush.Stretch = mode;
			Config.BackgroundImageMode = mode;
		}

		#endregion

		#region Events

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			State = ExpState.Hide;
		}

		private void colorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color> e)
		{
			// Either picker's change saves both colours from their current selections.
			Config.BackgroundColor = colorPickerBackColor.SelectedColor;
			Config.ForegroundColor = colorPickerForeColor.SelectedColor;
		}
		#endregion

		#region SetControlVisibility

		private void SetControlVisibility()
		{
			percentageCounter = 0;

			// The toolbar fades only after the show animation, while it is visible and with no
			// popup open, so an open menu keeps it on screen.
			if (CanAutoHide && ExpToolbar.Visibility == Visibility.Visible && !AnyPopupIsOpen)
			{

				ClearHighlight();
				var animToolbar = (Storyboard)Resources["animHideToolbarGrid"];
				animToolbar.Begin();
			}

			// Runs on every third quiet tick, so a countdown that ended while the mouse was over
			// is checked again later.
			DoPercentageTick();
		}

		void ExpGrid_MouseEnter(object sender, MouseEventArgs e)
		{
			_mouseIsOver = true;

			percentageCounter = 0;

			// The toolbar fades in on hover only while shown, when it is not already fully opaque
			// and no translation or find result is visible.
			if (State == Exp.ExpState.Show &&
				ExpToolbar.Opacity != 1 &&
				txtTranslateResult.Visibility == Visibility.Hidden &&
				lstFAFindResult.Visibility == Visibility.Hidden &&
				lstENFindResult.Visibility == Visibility.Hidden)
			{

				var animToolbar = (Storyboard)Resources["animShowToolbarGrid"];
				animToolbar.Begin();
			}

		}

		private void ExpGrid_MouseLeave(object sender, MouseEventArgs e)
		{
			_mouseIsOver = false;
			percentageCounter = 0;

		}
		#endregion

		#region btnTranslate_Click

		void GoogleAPIOnOnTranslateCompleted(string text)
		{
			Dispatcher.BeginInvoke(new Action(() =>
				{
					// Results that arrive after Waiting was cleared, for example by
					// HideAnimation_Completed, are dropped. A null or empty reply gives the
					// connection error, and a whitespace-only reply gives the not-found error.
					if (Waiting.Visibility == Visibility.Visible)
					{
						if (string.IsNullOrEmpty(text))
						{
							Utility.PlaySound(Config.WarningSound);
							lblError.Text = Properties.Resources.ConnectToInternetError;
							GridError.Visibility = Visibility.Visible;
						}
						else
						{
							text = text.Trim();
							if (string.IsNullOrEmpty(text))
							{
								Utility.PlaySound(Config.WarningSound);
								lblError.Text = Properties.Resources.TranslateNotFoundError;
								GridError.Visibility = Visibility.Visible;
							}
						}

						// The text is assigned and the result animation runs in both the error and
						// success cases.
						txtTranslateResult.Text = text;
						var animLoadResult = (Storyboard)Resources["animLoadResultGrid"];
						animLoadResult.Begin();
					}
					SetWaiting(false);
				}));
		}

		#endregion

		#region btnPrev_Click

		private void btnPrev_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);
			PrevExp();
		}

		#endregion

		#region btnEdit_Click

		private void btnEdit_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);
			// Hands the current expression to the host's edit handler.
			OnEditExp(_exp);
		}

		#endregion

		#region btnSelectImage_Click

		private void btnSelectImage_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);

			using (var ofd = new System.Windows.Forms.OpenFileDialog())
			{
				// Holding DisableStateChange while the modal dialog is open keeps the control from
				// changing state until it closes.
				DisableStateChange = true;
				ofd.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + @"Expressions/";
				ofd.Filter = "Rubi Expressions Backimage (*.BgImageExp)|*.BgImageExp";

				if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// A chosen image always starts in UniformToFill, which SetBackground also
					// reflects in the radio buttons.
					SetBackground(ofd.FileName, Stretch.UniformToFill);
				}

				DisableStateChange = false;
			}
		}

		#endregion

		#region btnRemoveBackImage_Click

		private void btnRemoveBackImage_Click(object sender, RoutedEventArgs e)
		{
			// The saved path is cleared first, then the fill is removed, which turns
			// BackgroundMode back to Color.
			Config.BackgroundImage = null;
			Utility.PlaySound(Config.ClickSound);

			ExpBackgroundImage.Fill = null;
			btnRemoveImage.Visibility = Visibility.Hidden;
		}

		#endregion

		#region rdBGModeZoom_Checked

		private void rdBGModeZoom_Checked(object sender, RoutedEventArgs e)
		{
			ChangeBackgroundMode(Stretch.UniformToFill);
		}

		#endregion

		#region rdBGModeNone_Checked

		private void rdBGModeNone_Checked(object sender, RoutedEventArgs e)
		{
			ChangeBackgroundMode(Stretch.None);
		}

		#endregion

		#region rdBGModeFill_Checked

		private void rdBGModeFill_Checked(object sender, RoutedEventArgs e)
		{
			ChangeBackgroundMode(Stretch.Fill);
		}

		#endregion

		#region sldBackImageOpacity_ValueChanged

		private void sldBackImageOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// The IsLoaded check keeps the value set in the constructor from being written back to
			// Config.
			if (this.IsLoaded)
			{
				Config.BackgroundImageOpacity = sldBackImageOpacity.Value;
			}
		}

		#endregion

		#region FindMyPos

		/// <summary>
		/// Finds the word around a point. With txtEN "take it easy  " and the pointer between e and
		/// a, before is "take it e" and backOffset is 9 - 8 = 1; after is "asy  ", nextOffset 3, so
		/// the range is "easy".
		/// </summary>
		private void FindMyPos(TextBlock txt, Point pos, out TextRange range)
		{
			range = null;

			var tp = txt.GetPositionFromPoint(pos, true);

			string before = tp.GetTextInRun(LogicalDirection.Backward);
			string after = tp.GetTextInRun(LogicalDirection.Forward);

			var delimiters = new char[]
			                 	{
			                 		'\r', '\t', '\n', ' ', '.', ';', '?', '؟',
			                 		'،', 'ء', '؛', '«', '»',
			                 		'!', '\'', '"', '\\', '/', '@', '#', '$', '^', '~',
			                 		'<', '>', '%', '&', '*', '(', ')', ',', ':', '[', ']',
			                 		'{', '}', '-', '+', '=', '_', '|'
			                 	};

			// With no delimiter before the point, LastIndexOfAny returns -1, so backOffset is the
			// whole length of before.
			int backOffset = before.Length - (before.LastIndexOfAny(delimiters) + 1);
			int nextOffset = after.IndexOfAny(delimiters);
			// With no delimiter after the point, the range ends at the pointer itself.
			nextOffset = (nextOffset < 0) ? 0 : nextOffset;

			range = new TextRange(tp.GetPositionAtOffset(-backOffset), tp.GetPositionAtOffset(nextOffset));
		}

		#endregion

		#region txtEN_MouseMove

		private void txtEN_MouseMove(object sender, MouseEventArgs e)
		{
			// Word picking is only for VIP accounts and only after the show animation has
			// finished.
			if (!Config.Account.VIP) return;
			if (!CanAutoHide) return;

			// While speaking or waiting for GoogleAPI, the cursor becomes an arrow and no word is
			// highlighted.
			if (Rubi.Speech.State == System.Speech.Synthesis.SynthesizerState.Speaking ||
				GoogleAPI.Busy)
			{
				txtEN.Cursor = Cursors.Arrow;
				return;
			}
			else
			{
				txtEN.Cursor = Cursors.Hand;
			}

			var tr = new TextRange(txtEN.ContentStart, txtEN.ContentEnd);
			tr.ApplyPropertyValue(TextBlock.BackgroundProperty, txtEN.Background);
			tr.ApplyPropertyValue(TextBlock.ForegroundProperty, txtEN.Foreground);

			FindMyPos(txtEN, e.GetPosition(txtEN), out _myTextRange);

			var wbColor = (ExpBackgroundColor.Fill as SolidColorBrush).Color;

			if (BackgroundMode == ExpBackgroundMode.Color)
			{
				// Colour mode inverts the RGB of the background at alpha 200 and draws the text in
				// the background colour; a background of (30,60,90) gives a highlight of
				// (225,195,165).
				var color = Color.FromArgb(200, (byte)~wbColor.R, (byte)~wbColor.G, (byte)~wbColor.B);
				_myTextRange.ApplyPropertyValue(TextBlock.BackgroundProperty, new SolidColorBrush(color));
				_myTextRange.ApplyPropertyValue(TextBlock.ForegroundProperty, new SolidColorBrush(wbColor));
			}
			else
			{
				// On an image background a half-transparent yellow with black text is used,
				// because there is no single colour to invert.
				_myTextRange.ApplyPropertyValue(TextBlock.BackgroundProperty, new SolidColorBrush(Color.FromArgb(127, 255, 255, 0)));
				_myTextRange.ApplyPropertyValue(TextBlock.ForegroundProperty, new SolidColorBrush(Colors.Black));
			}

			var run = e.Source as Run;
			if (run == null) return;

			// The handler goes on the Run under the mouse; removing it before adding it keeps one
			// subscription however often the mouse moves.
			run.MouseLeftButtonUp -= en_MouseLeftButtonUpEN;
			run.MouseLeftButtonUp += en_MouseLeftButtonUpEN;
		}

		#endregion

		#region txtFA_MouseMove

		/// <summary>
		/// Same highlighting as txtEN_MouseMove, but without the speaking or busy check.
		/// </summary>
		private void txtFA_MouseMove(object sender, MouseEventArgs e)
		{
			if (!Config.Account.VIP) return;
			if (!CanAutoHide) return;

			var tr = new TextRange(txtFA.ContentStart, txtFA.ContentEnd);
			tr.ApplyPropertyValue(TextBlock.BackgroundProperty, txtFA.Background);
			tr.ApplyPropertyValue(TextBlock.ForegroundProperty, txtFA.Foreground);

			FindMyPos(txtFA, e.GetPosition(txtFA), out _myTextRange);

			var wbColor = (ExpBackgroundColor.Fill as SolidColorBrush).Color;

			if (BackgroundMode == ExpBackgroundMode.Color)
			{
				var color = Color.FromArgb(200, (byte)~wbColor.R, (byte)~wbColor.G, (byte)~wbColor.B);
				_myTextRange.ApplyPropertyValue(TextBlock.BackgroundProperty, new SolidColorBrush(color));
				_myTextRange.ApplyPropertyValue(TextBlock.ForegroundProperty, new SolidColorBrush(wbColor));
			}
			else
			{
				_myTextRange.ApplyPropertyValue(TextBlock.BackgroundProperty, new SolidColorBrush(Color.FromArgb(127, 255, 255, 0)));
				_myTextRange.ApplyPropertyValue(TextBlock.ForegroundProperty, new SolidColorBrush(Colors.Black));
			}

			var run = e.Source as Run;
			if (run == null) return;

			run.MouseLeftButtonUp -= en_MouseLeftButtonUpFA;
			run.MouseLeftButtonUp += en_MouseLeftButtonUpFA;
		}

		#endregion


		#region en_MouseLeftButtonUpEN, en_MouseLeftButtonUpFA

		/// <summary>
		/// Ignored while speaking or busy; otherwise the highlight is cleared but _myTextRange
		/// keeps the word for the popup buttons.
		/// </summary>
		private void en_MouseLeftButtonUpEN(object sender, MouseButtonEventArgs e)
		{
			if (Rubi.Speech.State == System.Speech.Synthesis.SynthesizerState.Speaking ||
				GoogleAPI.Busy) return;

			Rubi.Speech.SpeakAsyncCancelAll();
			ClearHighlight();

			if (_myTextRange == null) return;
			var txt = _myTextRange.Text;
			if (string.IsNullOrEmpty(txt)) return;

			// The tag records the source side for the find and translate buttons, and only this
			// side offers speak and copy.
			btnTranslateWord.Tag = "en";
			btnSpeakWord.Visibility = Visibility.Visible;
			btnCopyWord.Visibility = Visibility.Visible;
			popupWordMenu.IsOpen = true;
		}

		/// <summary>
		/// fa words open the popup with only find and translate; speak and copy are collapsed.
		/// </summary>
		private void en_MouseLeftButtonUpFA(object sender, MouseButtonEventArgs e)
		{
			if (_myTextRange == null) return;
			var txt = _myTextRange.Text;
			if (string.IsNullOrEmpty(txt)) return;

			btnTranslateWord.Tag = "fa";
			btnSpeakWord.Visibility = Visibility.Collapsed;
			btnCopyWord.Visibility = Visibility.Collapsed;
			popupWordMenu.IsOpen = true;
		}

		#endregion

		#region btnFindWord_Click, btnSpeakWord_Click, btnCopyWord_Click

		private void WordPopupHide()
		{
			popupWordMenu.IsOpen = false;
			ClearHighlight();
		}

		private void btnSpeakWord_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);
			// onlyWord is true, so no progress highlight or progress bar update happens for a
			// single word.
			SpeakAsync(_myTextRange.Text, true, Config.UseGoogleSpeech);

			WordPopupHide();
		}

		private void btnFindWord_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);

			var tag = btnTranslateWord.Tag as string;
			// Any tag other than "en" searches the fa side; the personal-only filter is off for
			// word searches.
			var inEn = tag == "en";

			FindIt(inEn, _myTextRange.Text, false);
			WordPopupHide();
		}

		private void btnCopyWord_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);

			Clipboard.SetText(_myTextRange.Text);
			WordPopupHide();
		}


		#endregion

		#region btnTranslateWord_Click

		/// <summary>
		/// Showing Waiting cancels speech and highlights; its visibility is what ChangeState, Tick
		/// and DoPercentageTick check, and what the GoogleAPI handlers read to decide whether a
		/// result is still wanted.
		/// </summary>
		private void SetWaiting(bool waiting)
		{
			if (waiting)
			{
				Rubi.Speech.SpeakAsyncCancelAll();
				ClearHighlight();
			}

			Waiting.Visibility = (waiting) ? Visibility.Visible : Visibility.Hidden;
		}

		private void btnTranslateWord_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);
			SetWaiting(true);

			var tag = btnTranslateWord.Tag as string;

			// The target is always the other side of the pair, so "en" translates to "fa" and
			// anything else to "en".
			string to = (tag == "en") ? "fa" : "en";

			GoogleAPI.Translate(_myTextRange.Text, tag, to);

			WordPopupHide();
		}

		#endregion

		#region SpeakAsync

		/// <summary>
		/// Speech, highlights and the countdown are stopped even when the call then returns because
		/// the control is hidden or the text is empty.
		/// </summary>
		private void SpeakAsync(string text, bool onlyWord, bool useGoogle)
		{
			Rubi.Speech.SpeakAsyncCancelAll();
			ClearHighlight();
			StopPercentageAnimation();

			if (State != ExpState.Show) return;

			if (string.IsNullOrEmpty(text)) return;

			if (useGoogle)
			{
				// The GoogleAPI path shows Waiting and returns; OnSpeakOK or OnSpeakError finish
				// the flow.
				SetWaiting(true);
				GoogleAPI.Speak(text, onlyWord);
				return;
			}

			// Removing the handler before the conditional add leaves at most one subscription, and
			// none for single words.
			Rubi.Speech.SpeakProgress -= speech_SpeakProgress;
			if (!onlyWord)
			{
				Rubi.Speech.SpeakProgress += speech_SpeakProgress;
			}

			Rubi.Speech.SpeakAsync(text);
		}

		#endregion

		#region btnSpeak_Click

		private void GoogleAPIOnOnSpeakOK()
		{
			Dispatcher.BeginInvoke(new Action(() =>
				{
					// If Waiting is still up, the countdown starts from 0; otherwise the control
					// was hidden meanwhile and nothing starts.
					if (Waiting.Visibility == Visibility.Visible)
					{
						var anim = new DoubleAnimation(0, 100, TimeSpan.FromSeconds(Config.ShowExpWait));
						Timeline.SetDesiredFrameRate(anim, 10);
						anim.Completed += Clock_Completed;
						pbarTime.BeginAnimation(Common.CircularProgressBar.PercentageProperty, anim);
					}

					SetWaiting(false);
				}));
		}

		private void GoogleAPIOnOnSpeakError(string text, bool onlyWord)
		{
			// One failure turns off Config.UseGoogleSpeech, so later speech uses the local
			// synthesizer.
			Config.UseGoogleSpeech = false;

			Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (Waiting.Visibility == Visibility.Visible)
                    {
                        // The retry uses the local synthesizer with the same text and mode, before
                        // Waiting is cleared.
                        SpeakAsync(text, onlyWord, false);
                    }
                    
                    SetWaiting(false);
                }));
		}

		private void btnSpeak_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);
			SpeakAsync(en, false, Config.UseGoogleSpeech);
		}

		#endregion

		#region speech events

		void speech_SpeakCompleted(object sender, System.Speech.Synthesis.SpeakCompletedEventArgs e)
		{
			ClearHighlight();

			if (State != ExpState.Hide)
			{
				// The countdown resumes from the current percentage over the full ShowExpWait, so
				// starting from 50 the ring moves at half its usual rate.
				var anim = new DoubleAnimation(pbarTime.Percentage, 100, TimeSpan.FromSeconds(Config.ShowExpWait));
				Timeline.SetDesiredFrameRate(anim, 10);
				anim.Completed += Clock_Completed;
				pbarTime.BeginAnimation(Common.CircularProgressBar.PercentageProperty, anim);
			}
		}

		void speech_SpeakProgress(object sender, System.Speech.Synthesis.SpeakProgressEventArgs e)
		{
			try
			{
				// Offsets are applied from the start of txtEN's content, which begins with en, the
				// text being spoken; any exception from a bad offset is swallowed.
				var tr = new TextRange(txtEN.ContentStart, txtEN.ContentEnd);
				var textLength = tr.Text.Length;
				tr.ApplyPropertyValue(TextBlock.BackgroundProperty, txtEN.Background);
				tr.ApplyPropertyValue(TextBlock.ForegroundProperty, txtEN.Foreground);

				tr.Select(tr.Start.GetPositionAtOffset(e.CharacterPosition),
					tr.Start.GetPositionAtOffset(e.CharacterPosition + e.CharacterCount));

				var wbColor = (ExpBackgroundColor.Fill as SolidColorBrush).Color;

				if (BackgroundMode == ExpBackgroundMode.Color)
				{
					var color = Color.FromArgb(200, (byte)~wbColor.R, (byte)~wbColor.G, (byte)~wbColor.B);
					tr.ApplyPropertyValue(TextBlock.BackgroundProperty, new SolidColorBrush(color));
					tr.ApplyPropertyValue(TextBlock.ForegroundProperty, new SolidColorBrush(wbColor));
				}
				else
				{
					tr.ApplyPropertyValue(TextBlock.BackgroundProperty, new SolidColorBrush(Color.FromArgb(127, 255, 255, 0)));
					tr.ApplyPropertyValue(TextBlock.ForegroundProperty, new SolidColorBrush(Colors.Black));
				}

				// With 40 characters in txtEN, position 10 and count 5 give (10+5+5)/40*100 = 50,
				// which is halved to 25; capping before halving keeps speech within the first half
				// of the ring.
				var percent = (double)(e.CharacterPosition + e.CharacterCount + 5) / textLength * 100;
				percent = (percent > 100) ? 100 : percent;
				percent /= 2;

				var anim = new DoubleAnimation(pbarTime.Percentage, percent, TimeSpan.FromSeconds(1));
				Timeline.SetDesiredFrameRate(anim, 10);
				pbarTime.BeginAnimation(Common.CircularProgressBar.PercentageProperty, anim);
			}
			catch
			{

			}
		}
		#endregion

		private void StopPercentageAnimation()
		{
			// Passing null removes the running animation from the property.
			pbarTime.BeginAnimation(Common.CircularProgressBar.PercentageProperty, null);
		}

		/// <summary>
		/// The getter is true when any of the six popups is open, and any assigned value closes all
		/// six.
		/// </summary>
		private bool AnyPopupIsOpen
		{
			get { return (popupBackColor.IsOpen || popupForeColor.IsOpen || popupBackImage.IsOpen || popupWordMenu.IsOpen || popupFind.IsOpen || popupAuthor.IsOpen); }
			set
			{
				popupBackColor.IsOpen = false;
				popupForeColor.IsOpen = false;
				popupBackImage.IsOpen = false;
				popupWordMenu.IsOpen = false;
				popupFind.IsOpen = false;
				popupAuthor.IsOpen = false;
			}
		}

		private void DoPercentageTick()
		{
			// is visible
			if (State != ExpState.Hide)
			{
				// if auto close is on, translate, find and waiting results are hidden and no user activity
				if (
						!chkNoClose.IsChecked.Value &&
						txtTranslateResult.Visibility == Visibility.Hidden &&
						lstFAFindResult.Visibility == Visibility.Hidden &&
						lstENFindResult.Visibility == Visibility.Hidden &&
						Waiting.Visibility == Visibility.Hidden &&
						!_mouseIsOver &&
						pbarTime.Percentage == 100 &&
						!AnyPopupIsOpen)
				{
					// close control
					State = ExpState.Hide;
				}
			}
		}

		#region Options

		/// <summary>
		/// The option buttons only play the click sound, stop speech and clear highlights.
		/// </summary>
		private void btnBackColor_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);
			Rubi.Speech.SpeakAsyncCancelAll();
			ClearHighlight();
		}

		private void btnForeColor_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);
			Rubi.Speech.SpeakAsyncCancelAll();
			ClearHighlight();
		}

		private void btnBackImage_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);
			Rubi.Speech.SpeakAsyncCancelAll();
			ClearHighlight();
		}

		#endregion

		#region FindExp

		/// <summary>
		/// Shows Waiting, then searches after 500 ms; on success the list for that side is filled,
		/// on failure the error panel is shown, and the result animation runs in both cases.
		/// </summary>
		private void FindIt(bool inEn, string findItem, bool onlyMyExp)
		{
			SetWaiting(true);

			Runtime.CallAfter(500, () =>
			{
				lblFindItem.Text = findItem;

				List<ExpressionManager.ExpressionData> findResult;

				if (ExpressionManager.Find(inEn, onlyMyExp, findItem, out findResult))
				{
					if (inEn)
					{
						lstENFindResult.ItemsSource = findResult;
					}
					else
					{
						lstFAFindResult.ItemsSource = findResult;
					}

					SetWaiting(false);
				}
				else
				{
					Utility.PlaySound(Config.WarningSound);
					SetWaiting(false);
					lblError.Text = Properties.Resources.ExpressionNotFound;
					GridError.Visibility = Visibility.Visible;
				}

				if (!inEn)
				{
					var animLoadResult = (Storyboard)Resources["animLoadArFindList"];
					animLoadResult.Begin();
				}
				else
				{
					var animLoadResult = (Storyboard)Resources["animLoadEnFindResult"];
					animLoadResult.Begin();
				}
			});
		}

		private void btnFind_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);

			Runtime.CallAfter(100, () =>
				{
					// Index 0 focuses txtFindFaText and any other index txtFindEnText, the same
					// mapping FindItClick uses.
					bool inEn = cbFindTarget.SelectedIndex == 0;
					if (inEn)
					{
						txtFindFaText.Focus();
						txtFindFaText.SelectAll();
					}
					else
					{
						txtFindEnText.Focus();
						txtFindEnText.SelectAll();
					}
				});
		}

		private void cbFindTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only txtFindFaText is shown or hidden here; the selected side's box is cleared, and
			// searching stays disabled until three characters are typed.
			if (!this.IsLoaded) return;
			var isFaText = cbFindTarget.SelectedIndex == 0;
			txtFindFaText.Visibility = (isFaText) ? Visibility.Visible : Visibility.Hidden;

			if (isFaText)
			{
				txtFindFaText.Text = "";
				txtFindFaText.Focus();
			}
			else
			{
				txtFindEnText.Text = "";
				txtFindEnText.Focus();
			}

			btnFindIt.IsEnabled = false;
		}

		private void btnFindIt_Click(object sender, RoutedEventArgs e)
		{
			FindItClick();
		}

		private void FindItClick()
		{
			// The Return key goes through here too, so the three-character minimum also applies to
			// it.
			if (!btnFindIt.IsEnabled) return;

			Utility.PlaySound(Config.ClickSound);
			popupFind.IsOpen = false;

			// Index 0 searches the fa side and any other index the en side, reading the matching
			// text box.
			bool inEn = cbFindTarget.SelectedIndex > 0;
			string findItem = (inEn) ? txtFindEnText.Text : txtFindFaText.Text;

			FindIt(inEn, findItem, chkOnlyFindMy.IsChecked.Value);
		}

		private void txtFindEnText_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Searching needs at least three characters; with "ab" the button stays disabled.
			btnFindIt.IsEnabled = txtFindEnText.Text.Length >= 3;
		}

		private void txtFindFaText_TextChanged(object sender, TextChangedEventArgs e)
		{
			btnFindIt.IsEnabled = txtFindFaText.Text.Length >= 3;
		}

		private void txtFindEnText_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				FindItClick();
			}
		}

		private void txtFindFaText_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				FindItClick();
			}
		}

		void btnAuthor_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);
		}

		private void lstENFindResult_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var exp = lstENFindResult.SelectedItem as ExpressionManager.ExpressionData;
			if (exp != null)
			{
				// With the list still visible, this Hide only fades the results and returns, so
				// the control stays shown and ShowIt restarts the countdown for the chosen
				// expression.
				State = Exp.ExpState.Hide;
				ShowIt(exp);
			}
		}

		private void lstFAFindResult_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var exp = lstFAFindResult.SelectedItem as ExpressionManager.ExpressionData;
			if (exp != null)
			{
				State = Exp.ExpState.Hide;
				ShowIt(exp);
			}
		}

		#endregion

		#region btnTranslate_Click

		private void btnTranslate_Click(object sender, RoutedEventArgs e)
		{
			Utility.PlaySound(Config.ClickSound);
			SetWaiting(true);
			// Translates the raw en text of the whole expression into fa;
			// GoogleAPIOnOnTranslateCompleted shows the result.
			GoogleAPI.Translate(en, "en", "fa");
		}

		#endregion

		#region txtTranslateResult_MouseRightButtonUp

		private void txtTranslateResult_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Marking the right-click handled stops it from bubbling further up the element tree.
			e.Handled = true;
		}
		#endregion

		#region chkNoClose_Checked, chkNoClose_Unchecked

		void chkNoClose_Checked(object sender, RoutedEventArgs e)
		{
			// The IsLoaded check ignores the change made in the constructor; after load the
			// inverted value is saved to Config.AutoClose, while DoPercentageTick reads the
			// checkbox itself.
			if (!IsLoaded) return;
			Utility.PlaySound(Config.ClickSound);
			Config.AutoClose = !chkNoClose.IsChecked.Value;
		}

		#endregion

		private void txtFindText_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Marking the right-click handled stops it from bubbling to the control's ancestors.
			e.Handled = true;
		}
	}
}
