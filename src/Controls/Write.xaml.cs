/*
 * Runs a slide-in panel where the user writes or edits expressions, sends messages, and browses
 * their own expressions, inbox and outbox. After construction, each state change goes through the
 * State setter into StateController. StateController keeps a detailed state in PriState, closes
 * any open detail overlay first, resets forms on hide, raises OnStateChanged and plays the XAML
 * visual state named after the new enum value. ValidationChecker checks and resets the forms
 * before the save handlers pass data to Logic.ExpressionManager or Logic.MessageManager. Lists are
 * loaded into the data grids each time they open, and delete handlers remove items from both the
 * store and the bound collection.
 */
namespace Drabera.Controls {
    using Microsoft.Expression.Interactivity;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    public partial class Write
        : UserControl {

        /// <summary>
        /// Detailed panel states held in PriState; the public State getter folds every one of them
        /// into Show or Hide, and each member's name is also used as a visual state name in the
        /// layout.
        /// </summary>
        public enum WriteState {
            Show,
            Hide,
            ShowEditExpMode,
            HideEditExpMode,
            ShowMyExpUI,
            ShowInboxUI,
            ShowOutboxUI,
            ShowWriteExpUI,
            ShowWriteMsgUI,
            Default
        }

        /// <summary>
        /// Raised with an expression the user picked to view, after a hide request has gone through
        /// StateController.
        /// </summary>
        public event Action<Logic.ExpressionManager.ExpressionData> OnShowUserExp;

        /// <summary>
        /// Raised after each real change of PriState, with a null EventArgs.
        /// </summary>
        public event EventHandler OnStateChanged;

        /// <summary>
        /// The expression loaded by SetEditExpMode; it is cleared when the panel is hidden from
        /// edit mode, and ClickSaveExp reads it to choose between updating and copying.
        /// </summary>
        Logic.ExpressionManager.ExpressionData PriEdited;
        /// <summary>
        /// Detailed state; only the constructor and StateController assign it.
        /// </summary>
        WriteState PriState;

        /// <summary>
        /// Outside callers see only Show or Hide: every sub-view, edit mode and Default report
        /// Show, HideEditExpMode reports Hide, and Show and Hide pass through. For example,
        /// PriState ShowInboxUI reads as Show.
        /// </summary>
        public WriteState State {
            get {
                if(PriState == WriteState.ShowEditExpMode
                || PriState == WriteState.ShowMyExpUI
                || PriState == WriteState.ShowInboxUI
                || PriState == WriteState.ShowOutboxUI
                || PriState == WriteState.ShowWriteExpUI
                || PriState == WriteState.ShowWriteMsgUI
                || PriState == WriteState.Default) {
                    return WriteState.Show;
                } else if(PriState == WriteState.HideEditExpMode) {
                    return WriteState.Hide;
                } else {
                    return PriState;
                }
            }
            // Assigning does not set PriState directly; StateController may close an overlay
            // instead, or turn the request into a different state.
            set {
                StateController(value);
            }
        }

        public Write() {
            // Set before InitializeComponent so the control starts in the hidden state before any
            // XAML handler runs.
            PriState = WriteState.Hide;
            InitializeComponent();
            Box.Visibility = Visibility.Hidden;
            UpdatePermissions();
        }

        /// <summary>
        /// Inbox, outbox and new-message buttons are enabled only when an account is configured;
        /// the method is public so it can be called again after the account changes.
        /// </summary>
        public void UpdatePermissions() {
            btnInbox.IsEnabled = (!Logic.Config.Account.IsEmpty);
            btnOutbox.IsEnabled = (!Logic.Config.Account.IsEmpty);
            btnWriteNewMsg.IsEnabled = (!Logic.Config.Account.IsEmpty);
        }

        /// <summary>
        /// Reuses the new-expression form: it rebuilds the type list with the expression's type
        /// preselected, fills EN and FA, and enters ShowEditExpMode, which ClickSaveExp checks to
        /// update or copy rather than create.
        /// </summary>
        public void SetEditExpMode(Logic.ExpressionManager.ExpressionData targetExp) {
            PriEdited = targetExp;
            ResetCbExpType(targetExp);
            txtEN.Text = targetExp.EN;
            txtFA.Text = targetExp.FA;
            State = WriteState.ShowEditExpMode;
        }

        /// <summary>
        /// Applies a state request in fixed order. A Hide request plays the click sound. If a
        /// detail overlay is open, only that overlay closes and the method returns, whatever was
        /// requested. Otherwise, when the state differs, the target may be rewritten before
        /// PriState is stored, the event raised and the visual state played.
        /// </summary>
        void StateController(WriteState targetMode) {
            if(targetMode == WriteState.Hide) {
                Logic.Utility.PlaySound(Logic.Config.ClickSound);
            }
            // An open overlay takes priority: the request is spent closing it, so a second Hide is
            // needed to leave the list view. The edit and inbox overlays also have their fields
            // reset.
            if(EditExp.Visibility == Visibility.Visible) {
                ValidationChecker(WriteState.ShowMyExpUI, true);
                EditExp.Visibility = Visibility.Hidden;
                return;
            }
            if(ViewInboxMsg.Visibility == Visibility.Visible) {
                ValidationChecker(WriteState.ShowInboxUI, true);
                ViewInboxMsg.Visibility = Visibility.Hidden;
                return;
            }
            if(ViewOutboxMsg.Visibility == Visibility.Visible) {
                ViewOutboxMsg.Visibility = Visibility.Hidden;
                return;
            }
            // A request for the current state does nothing, so no event is raised and no
            // transition replays.
            if(PriState != targetMode) {
                switch(targetMode) {
                    case WriteState.Show:
                        Logic.Utility.PlaySound(Logic.Config.ClickSound);
                        break;
                    case WriteState.Hide:
                        // Hide from edit mode becomes HideEditExpMode, drops the edited expression
                        // and clears the write form, so the next new expression starts empty.
                        if(PriState == WriteState.ShowEditExpMode) {
                            targetMode = WriteState.HideEditExpMode;
                            PriEdited = null;
                            ValidationChecker(WriteState.ShowWriteExpUI, true);
                        } else if(PriState != WriteState.Show && PriState != WriteState.Default) {
                            ValidationChecker(WriteState.ShowWriteExpUI, true);
                            ValidationChecker(WriteState.ShowWriteMsgUI, true);
                            targetMode = WriteState.Default;
                        }
                        break;
                }

                // The stored state may differ from the requested one because of the rewrites
                // above.
                PriState = targetMode;
                OnStateChanged.Invoke(this, null);
                // The visual state name is the enum member's text, for example "Default" or
                // "ShowInboxUI", played with transitions on LayoutRoot.
                VisualStateUtilities.GoToState(LayoutRoot, PriState.ToString(), true);
            }
        }

        /// <summary>
        /// Rebuilds the type list as: a placeholder at index 0, the known types except the one
        /// whose ID equals Config.AdsExpTypeID, then a user-defined entry last. With types A(1),
        /// that ID, and B(3), the items are placeholder, A, B, user-defined, so the last index is
        /// 3.
        /// </summary>
        void ResetCbExpType(Logic.ExpressionManager.ExpressionData exp = null) {
            bool isUpdate = (exp != null);
            // Clearing and selecting the placeholder first means that, with no expression given,
            // nothing stays selected from an earlier use.
            cbExpType.Items.Clear();
            cbExpType.Items.Add("Write_SelectBox_DefaultItem");
            cbExpType.SelectedIndex = 0;
            txtNewExpType.Visibility = Visibility.Hidden;

            List<Logic.ExpressionManager.ExpressionType> expTypes = Logic.ExpressionManager.GetExpressionTypeList();
            foreach(var item in expTypes) {
                if(item.ID != Logic.Config.AdsExpTypeID) {
                    cbExpType.Items.Add(item);
                }
            }
            // cbExpType_SelectionChanged and ValidationChecker treat the last index as
            // user-defined and index 0 as "no choice", so this order must be kept.
            cbExpType.Items.Add("Write_SelectBox_UserDefinedItem");
            // In edit mode, the item whose ID matches the expression's ExpTypeID is selected; a
            // string item never matches because the cast gives null.
            if(isUpdate) {
                foreach(var item in cbExpType.Items) {
                    var castedItem = item as Logic.ExpressionManager.ExpressionType;
                    if(castedItem != null) {
                        if(castedItem.ID == exp.ExpTypeID) {
                            cbExpType.SelectedItem = castedItem;
                            break;
                        }
                    }
                }
                // A user-defined type name with no matching ID leaves the placeholder selected, so
                // the last entry is chosen instead and its text box is filled with the name.
                if(!string.IsNullOrEmpty(exp.UserExpTypeName)) {
                    if(cbExpType.SelectedIndex == 0) {
                        cbExpType.SelectedIndex = cbExpType.Items.Count - 1;
                    }
                    txtNewExpType.Text = exp.UserExpTypeName;
                }
            }
        }

        /// <summary>
        /// Any left click on the panel's background asks to hide, following StateController's
        /// rules.
        /// </summary>
        private void ClickMouseLeftUIBox(object sender, RoutedEventArgs e) {
            State = WriteState.Hide;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {

        }

        /// <summary>
        /// Marking the event handled stops it from routing further up the element tree.
        /// </summary>
        private void BlockEvent(object sender, MouseButtonEventArgs e) {
            e.Handled = true;
        }

        /// <summary>
        /// Checks or resets one form and returns whether it is valid. With isReset, fields are
        /// cleared and every flag stays false, so borders go back to the default color, the warning
        /// stops, and true is returned for the four form cases. Invalid fields get red borders, and
        /// focus goes to the first invalid one.
        /// </summary>
        bool ValidationChecker(WriteState targetUI, bool isReset = false) {
            bool isValid = false;
            switch(targetUI) {
                case WriteState.ShowWriteExpUI:
                    if(isReset) {
                        txtNewExpType.Text = "";
                        txtEN.Text = "";
                        txtFA.Text = "";
                    }

                    // Wrong when the placeholder is selected, or when the user-defined box is
                    // shown but blank.
                    bool isWrongSelectBox = (!isReset && (cbExpType.SelectedIndex == 0 || (txtNewExpType.Visibility == Visibility.Visible && string.IsNullOrWhiteSpace(txtNewExpType.Text))));
                    var WarningAnimation = Resources["WarningAnimation"] as Storyboard;
                    if(isWrongSelectBox) {
                        WarningAnimation.Begin();
                    } else {
                        WarningAnimation.Stop();
                    }
                    // The type name box border changes only while the box is shown.
                    if(txtNewExpType.Visibility == Visibility.Visible) {
                        txtNewExpType.BorderBrush = isWrongSelectBox ? new SolidColorBrush(Colors.Red) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#474747"));
                    }
                    bool isEmptyEN = (!isReset && string.IsNullOrWhiteSpace(txtEN.Text));
                    txtEN.BorderBrush = isEmptyEN ? new SolidColorBrush(Colors.Red) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#474747"));

                    bool isEmptyFA = (!isReset && string.IsNullOrWhiteSpace(txtFA.Text));
                    txtFA.BorderBrush = isEmptyFA ? new SolidColorBrush(Colors.Red) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#474747"));

                    // With the placeholder selected the type box is hidden, so focus goes to an
                    // empty EN or FA field, or nowhere if both are filled.
                    if(isWrongSelectBox && txtNewExpType.Visibility == Visibility.Visible) {
                        txtNewExpType.Focus();
                    } else if(isEmptyEN) {
                        txtEN.Focus();
                    } else if(isEmptyFA) {
                        txtFA.Focus();
                    }
                    // Valid only when a type is chosen and both texts have non-whitespace content.
                    isValid = !isWrongSelectBox && !isEmptyEN && !isEmptyFA;
                    break;
                case WriteState.ShowWriteMsgUI:
                    if(isReset) {
                        cbMsgType.SelectedIndex = 0;
                        txtSubject.Text = "";
                        txtBody.Text = "";
                    }
                    bool isEmptySubject = (!isReset && string.IsNullOrWhiteSpace(txtSubject.Text));
                    txtSubject.BorderBrush = isEmptySubject ? new SolidColorBrush(Colors.Red) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#474747"));

                    bool isEmptyBody = (!isReset && string.IsNullOrWhiteSpace(txtBody.Text));
                    txtBody.BorderBrush = isEmptyBody ? new SolidColorBrush(Colors.Red) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#474747"));

                    if(isEmptySubject) {
                        txtSubject.Focus();
                    } else if(isEmptyBody) {
                        txtBody.Focus();
                    }
                    isValid = !isEmptySubject && !isEmptyBody;
                    break;
                case WriteState.ShowMyExpUI:
                    if(isReset) {
                        txtEditEN.Text = "";
                        txtEditFA.Text = "";
                    }
                    bool isEmptyEditEN = (!isReset && string.IsNullOrWhiteSpace(txtEditEN.Text));
                    txtEditEN.BorderBrush = isEmptyEditEN ? new SolidColorBrush(Colors.Red) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#474747"));

                    bool isEmptyEditFA = (!isReset && string.IsNullOrWhiteSpace(txtEditFA.Text));
                    txtEditFA.BorderBrush = isEmptyEditFA ? new SolidColorBrush(Colors.Red) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#474747"));

                    if(isEmptyEditEN) {
                        txtEditEN.Focus();
                    } else if(isEmptyEditFA) {
                        txtEditFA.Focus();
                    }
                    isValid = !isEmptyEditEN && !isEmptyEditFA;
                    break;
                case WriteState.ShowInboxUI:
                    if(isReset) {
                        txtInboxSubject.Text = "";
                        txtInboxBody.Text = "";
                    }
                    bool isEmptyInboxSubject = (!isReset && string.IsNullOrWhiteSpace(txtInboxSubject.Text));
                    txtInboxSubject.BorderBrush = isEmptyInboxSubject ? new SolidColorBrush(Colors.Red) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#474747"));

                    bool isEmptyInboxBody = (!isReset && string.IsNullOrWhiteSpace(txtInboxBody.Text));
                    txtInboxBody.BorderBrush = isEmptyInboxBody ? new SolidColorBrush(Colors.Red) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#474747"));

                    if(isEmptyInboxSubject) {
                        txtInboxSubject.Focus();
                    } else if(isEmptyInboxBody) {
                        txtInboxBody.Focus();
                    }
                    isValid = !isEmptyInboxSubject && !isEmptyInboxBody;
                    break;
                // These states have no form, so isValid stays false and the warning sound plays if
                // they are passed.
                case WriteState.ShowEditExpMode:
                    break;
                case WriteState.HideEditExpMode:
                    break;
            }
            // A warning sound plays for any invalid result; a reset of the four forms never
            // reaches it.
            if(!isValid) {
                Logic.Utility.PlaySound(Logic.Config.WarningSound);
            }
            return isValid;
        }

        /// <summary>
        /// Saves the write-expression form after validation. Because index 0 has been rejected, a
        /// null selected type can only mean the user-defined entry. The result then holds ExpTypeID
        /// 0 and the trimmed custom name; a known type gives its ID and a null name.
        /// </summary>
        private void ClickSaveExp(object sender, RoutedEventArgs e) {
            if(ValidationChecker(WriteState.ShowWriteExpUI)) {
                var newExp = new Logic.ExpressionManager.ExpressionData();
                var selectedType = (cbExpType.SelectedItem as Logic.ExpressionManager.ExpressionType);
                newExp.ExpTypeID = (selectedType == null ? 0 : selectedType.ID);
                newExp.UserExpTypeName = (selectedType != null ? null : txtNewExpType.Text.Trim());
                newExp.EN = txtEN.Text.Trim();
                newExp.FA = txtFA.Text.Trim();

                // Edit mode chooses between updating the user's own expression in place and saving
                // a changed copy of a built-in one.
                if(PriState == WriteState.ShowEditExpMode) {
                    if(PriEdited.IsUserExp) {
                        newExp.ID = PriEdited.ID;
                        newExp.ReviewForServerID = PriEdited.ReviewForServerID;
                        Logic.ExpressionManager.UpdateUserExp(newExp);
                    } else {
                        // A built-in expression is copied only if a field differs after trimming;
                        // for example, changing only FA creates a user expression linked through
                        // ReviewForServerID to the original's ServerID, and no change saves
                        // nothing.
                        if(PriEdited.EN != newExp.EN || PriEdited.FA != newExp.FA || PriEdited.ExpTypeID != newExp.ExpTypeID || PriEdited.UserExpTypeName != newExp.UserExpTypeName) {
                            newExp.ReviewForServerID = PriEdited.ServerID;
                            Logic.ExpressionManager.CreateUserExp(newExp);
                        }
                    }
                } else {
                    Logic.ExpressionManager.CreateUserExp(newExp);
                }
                // From edit mode this becomes HideEditExpMode; from the new-expression view it
                // becomes Default with both forms cleared.
                State = WriteState.Hide;
            }
        }

        /// <summary>
        /// Shows the custom type name box only when the last, user-defined entry is selected. The
        /// IsLoaded guard skips changes made before the control is loaded, so such a preselection
        /// leaves the box hidden.
        /// </summary>
        private void cbExpType_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if(!IsLoaded) {
                return;
            }
            txtNewExpType.Visibility = (cbExpType.SelectedIndex == cbExpType.Items.Count - 1 ? Visibility.Visible : Visibility.Hidden);
            if(txtNewExpType.Visibility == Visibility.Visible)
                txtNewExpType.Focus();
        }

        /// <summary>
        /// Sends the message form after validation; the combo box index maps to a message type, 0
        /// Feedback, 1 Suggestion, 2 Bug, and any other index stays Feedback.
        /// </summary>
        private void ClickSendNewMessage(object sender, RoutedEventArgs e) {
            if(ValidationChecker(WriteState.ShowWriteMsgUI)) {
                // Internet access is allowed in config before the message is created.
                Logic.Config.AllowConnectToInternet = true;
                var msg = new Logic.MessageManager.MessageData();
                var msgType = RubiServer.MessageType.Feedback;
                switch(cbMsgType.SelectedIndex) {
                    case 0:
                        msgType = RubiServer.MessageType.Feedback;
                        break;
                    case 1:
                        msgType = RubiServer.MessageType.Suggestion;
                        break;
                    case 2:
                        msgType = RubiServer.MessageType.Bug;
                        break;
                }
                msg.Type = msgType;
                msg.Subject = txtSubject.Text.Trim();
                msg.Body = txtBody.Text.Trim();
                Logic.MessageManager.CreateMessage(msg);
                State = WriteState.Hide;
            }
        }

        /// <summary>
        /// Rebuilds the type list with nothing preselected before the new-expression view opens;
        /// the text fields were already cleared when the form was last hidden.
        /// </summary>
        private void ClickWriteNewExp(object sender, RoutedEventArgs e) {
            Logic.Utility.PlaySound(Logic.Config.ClickSound);
            ResetCbExpType(null);
            State = WriteState.ShowWriteExpUI;
        }

        private void ClickWriteNewMsg(object sender, RoutedEventArgs e) {
            Logic.Utility.PlaySound(Logic.Config.ClickSound);
            State = WriteState.ShowWriteMsgUI;
        }
        private void ClickMyExp(object sender, RoutedEventArgs e) {
            Logic.Utility.PlaySound(Logic.Config.ClickSound);
            // Each list is reloaded when its view opens; the delete handlers remove items from
            // ItemsSource as an ObservableCollection, so the grid updates only if the list was
            // loaded as one.
            MyExpDataGrid.ItemsSource = Logic.ExpressionManager.GetUserExpListForView();
            State = WriteState.ShowMyExpUI;
        }

        private void ClickInbox(object sender, RoutedEventArgs e) {
            Logic.Utility.PlaySound(Logic.Config.ClickSound);
            InboxDataGrid.ItemsSource = Logic.MessageManager.GetInboxListForView();
            State = WriteState.ShowInboxUI;
        }

        private void ClickOutbox(object sender, RoutedEventArgs e) {
            Logic.Utility.PlaySound(Logic.Config.ClickSound);
            OutboxDataGrid.ItemsSource = Logic.MessageManager.GetOutboxListForView();
            State = WriteState.ShowOutboxUI;
        }

        /// <summary>
        /// Opens the detail view for the grid's selected message; nothing happens when no row is
        /// selected.
        /// </summary>
        private void ClickInboxView(object sender, RoutedEventArgs e) {
            Logic.Utility.PlaySound(Logic.Config.ClickSound);
            var selectedInbox = InboxDataGrid.SelectedItem as Logic.MessageManager.MessageData;
            if(selectedInbox != null) {
                ShowInboxView(selectedInbox);
            }
        }

        /// <summary>
        /// Delete buttons inside rows delete their own row, the button's DataContext, whichever
        /// row is selected.
        /// </summary>
        private void ClickInboxDelete(object sender, RoutedEventArgs e) {
            Logic.Utility.PlaySound(Logic.Config.ClickSound);
            var deleted = (sender as FrameworkElement).DataContext as Logic.MessageManager.MessageData;
            Logic.MessageManager.DeleteInboxMsg(deleted.ID);
            var items = InboxDataGrid.ItemsSource as ObservableCollection<Logic.MessageManager.MessageData>;
            items.Remove(deleted);
        }

        private void ClickOutboxView(object sender, RoutedEventArgs e) {
            Logic.Utility.PlaySound(Logic.Config.ClickSound);
            var selectedOutbox = OutboxDataGrid.SelectedItem as Logic.MessageManager.MessageData;
            if(selectedOutbox != null) {
                ShowOutboxView(selectedOutbox);
            }
        }

        /// <summary>
        /// Same as the inbox row delete, but for the outbox store and grid.
        /// </summary>
        private void ClickOutboxDelete(object sender, RoutedEventArgs e) {
            Logic.Utility.PlaySound(Logic.Config.ClickSound);
            var deleted = (sender as FrameworkElement).DataContext as Logic.MessageManager.MessageData;
            Logic.MessageManager.DeleteOutboxMsg(deleted.ID);
            var items = OutboxDataGrid.ItemsSource as ObservableCollection<Logic.MessageManager.MessageData>;
            items.Remove(deleted);
        }

        /// <summary>
        /// Deletes the expression of its own row; the row's Delete button uses it.
        /// </summary>
        private void ClickMyExpDelete(object sender, RoutedEventArgs e) {
            Logic.Utility.PlaySound(Logic.Config.ClickSound);
            var deleted = (sender as FrameworkElement).DataContext as Logic.ExpressionManager.ExpressionData;
            Logic.ExpressionManager.DeleteUserExp(deleted.ID);
            var items = MyExpDataGrid.ItemsSource as ObservableCollection<Logic.ExpressionManager.ExpressionData>;
            items.Remove(deleted);
        }

        /// <summary>
        /// Fills the edit overlay. The type label uses the stored type's name when ExpTypeID is
        /// positive, and the custom name otherwise.
        /// </summary>
        private void ShowMyExpEdit(Logic.ExpressionManager.ExpressionData targetExp) {
            txtEditEN.Text = targetExp.EN;
            txtEditFA.Text = targetExp.FA;
            lblEditExpTypeName.Text = targetExp.ExpTypeID > 0 ? Logic.ExpressionManager.GetExpressionTypeName(targetExp.ExpTypeID) : targetExp.UserExpTypeName;
            EditExp.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Opening an unread message marks it read both on the bound object and in the store, and
        /// only once.
        /// </summary>
        private void ShowInboxView(Logic.MessageManager.MessageData targetMsg) {
            if(targetMsg.IsNew) {
                targetMsg.IsNew = false;
                Logic.MessageManager.SetInboxMsgHasRead(targetMsg.ID);
            }
            txtInboxSubject.Text = targetMsg.Subject;
            txtInboxBody.Text = targetMsg.Body;
            // A positive sender ID shows the sender's account name; otherwise a fixed label is
            // shown.
            lblFrom.Text = (targetMsg.From > 0 ? targetMsg.FromAccountName : "پشتیبان");
            lblInboxMsgCreateDate.Text = targetMsg.CreateDateTimePersian;
            ViewInboxMsg.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// An unsent message shows the waiting label and hides delete and the sent label. A sent
        /// one shows delete and a sent label with its Jalali date and time. SubmitDate is cast only
        /// in the sent case.
        /// </summary>
        private void ShowOutboxView(Logic.MessageManager.MessageData targetMsg) {
            lblWaiting.Visibility = (targetMsg.IsSubmited ? Visibility.Hidden : Visibility.Visible);
            btnOutboxDelete.Visibility = (targetMsg.IsSubmited ? Visibility.Visible : Visibility.Hidden);
            if(targetMsg.IsSubmited) {
                var submitDate = Logic.Utility.GregorianToJalaliDate((DateTime)targetMsg.SubmitDate);
                lblOK.Text = "ارسال شد در تاریخ " + submitDate.ShortDate + " و در ساعت " + submitDate.Time;
            }
            // The sent label's visibility follows the delete button's visibility.
            lblOK.Visibility = btnOutboxDelete.Visibility;
            txtOutboxSubject.Text = targetMsg.Subject;
            txtOutboxBody.Text = targetMsg.Body;
            lblTo.Text = "پشتیبان";
            lblOutboxMsgCreateDate.Text = targetMsg.CreateDateTimePersian;
            ViewOutboxMsg.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Only left clicks open the detail view, and only when a row is selected.
        /// </summary>
        private void ClickMyExpDataGrid(object sender, MouseButtonEventArgs e) {
            if(e.ChangedButton == MouseButton.Left) {
                Logic.Utility.PlaySound(Logic.Config.ClickSound);
                var selectedExp = MyExpDataGrid.SelectedItem as Logic.ExpressionManager.ExpressionData;
                if(selectedExp != null) {
                    ShowMyExpEdit(selectedExp);
                }
            }
        }

        private void ClickInboxDataGrid(object sender, MouseButtonEventArgs e) {
            if(e.ChangedButton == MouseButton.Left) {
                Logic.Utility.PlaySound(Logic.Config.ClickSound);
                var selectedInbox = InboxDataGrid.SelectedItem as Logic.MessageManager.MessageData;
                if(selectedInbox != null) {
                    ShowInboxView(selectedInbox);
                }
            }
        }

        private void ClickOutboxDataGrid(object sender, MouseButtonEventArgs e) {
            if(e.ChangedButton == MouseButton.Left) {
                Logic.Utility.PlaySound(Logic.Config.ClickSound);
                var selectedOutbox = OutboxDataGrid.SelectedItem as Logic.MessageManager.MessageData;
                if(selectedOutbox != null) {
                    ShowOutboxView(selectedOutbox);
                }
            }
        }

        /// <summary>
        /// Writes the edited texts into the selected grid item itself, so the row reflects them,
        /// and then saves it through UpdateUserExp.
        /// </summary>
        private void ClickEditSave(object sender, RoutedEventArgs e) {
            if(ValidationChecker(WriteState.ShowMyExpUI)) {
                var currentData = MyExpDataGrid.SelectedItem as Logic.ExpressionManager.ExpressionData;
                currentData.EN = txtEditEN.Text.Trim();
                currentData.FA = txtEditFA.Text.Trim();
                Logic.ExpressionManager.UpdateUserExp(currentData);
                // Since the edit overlay is open, this closes only the overlay and clears its
                // fields; the list view stays.
                State = WriteState.Hide;
            }
        }

        /// <summary>
        /// Uses the row's own DataContext rather than the grid selection, and hides before raising
        /// OnShowUserExp.
        /// </summary>
        private void ClickExpShow(object sender, RoutedEventArgs e) {
            var currentData = (sender as FrameworkElement).DataContext as Logic.ExpressionManager.ExpressionData;
            if(currentData != null) {
                State = WriteState.Hide;
                OnShowUserExp.Invoke(currentData);
            }
        }

        private void ClickMyExpBtnEdit(object sender, RoutedEventArgs e) {
            Logic.Utility.PlaySound(Logic.Config.ClickSound);
            // The row's own expression is selected, so the editor's buttons act on it.
            MyExpDataGrid.SelectedItem = (sender as FrameworkElement).DataContext;
            var currentData = MyExpDataGrid.SelectedItem as Logic.ExpressionManager.ExpressionData;
            if(currentData != null) {
                ShowMyExpEdit(currentData);
            }
        }

        /// <summary>
        /// Hides the edit overlay directly first, so the Hide request changes the panel state
        /// instead of being spent closing the overlay; the edit fields are not cleared on this
        /// path.
        /// </summary>
        private void ClickMyExpBtnView(object sender, RoutedEventArgs e) {
            var currentData = MyExpDataGrid.SelectedItem as Logic.ExpressionManager.ExpressionData;
            if(currentData != null) {
                EditExp.Visibility = Visibility.Hidden;
                State = WriteState.Hide;
                OnShowUserExp.Invoke(currentData);
            }
        }

        /// <summary>
        /// Hide first closes the open message view and resets its fields; the grid's selected
        /// message is then deleted from the store and the list.
        /// </summary>
        private void ClickInBoxDelete(object sender, RoutedEventArgs e) {
            State = WriteState.Hide;            
            var deleted = InboxDataGrid.SelectedItem as Logic.MessageManager.MessageData;
            Logic.MessageManager.DeleteInboxMsg(deleted.ID);
            var items = InboxDataGrid.ItemsSource as ObservableCollection<Logic.MessageManager.MessageData>;
            items.Remove(deleted);
        }

        /// <summary>
        /// The hide request closes the edit overlay before the selected expression is deleted.
        /// </summary>
        private void ClickMyExpDeleteUI(object sender, RoutedEventArgs e) {
            State = WriteState.Hide;
            var deleted = MyExpDataGrid.SelectedItem as Logic.ExpressionManager.ExpressionData;
            Logic.ExpressionManager.DeleteUserExp(deleted.ID);
            var items = MyExpDataGrid.ItemsSource as ObservableCollection<Logic.ExpressionManager.ExpressionData>;
            items.Remove(deleted);
        }

        private void ClickBtnOutDelete(object sender, RoutedEventArgs e) {
            State = WriteState.Hide;
            var deleted = OutboxDataGrid.SelectedItem as Logic.MessageManager.MessageData;
            Logic.MessageManager.DeleteOutboxMsg(deleted.ID);
            var items = OutboxDataGrid.ItemsSource as ObservableCollection<Logic.MessageManager.MessageData>;
            items.Remove(deleted);
        }

        /// <summary>
        /// Opens the panel first, then after the delay passed to Logic.Runtime.CallAfter loads the
        /// inbox list and switches to the inbox view.
        /// </summary>
        public void ShowInbox() {
            State = WriteState.Show;
            Logic.Runtime.CallAfter(500, () => {
                InboxDataGrid.ItemsSource = Logic.MessageManager.GetInboxListForView();
                State = WriteState.ShowInboxUI;
            });               
        }
    }
}
