/*
 * Base for tutorials whose first step is anchored to a settings-buttons window and whose second
 * step is anchored to the window a button opens, followed by a congratulation window. Subclasses
 * supply texts, sizes, positions and the step windows. The base creates and shows these windows,
 * closes them on Stop or Complete, and decides which highlight a click hides. The controller calls
 * StartTutorial, then NextStep when the matching window opens, and CompleteTutorial leads to
 * Complete.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RalteTra.Forms;
using RalteTra.Forms.GettingStarted;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.Helpers;
using Window = System.Windows.Window;

namespace RalteTra.GettingStarted
{
    public abstract class TwoStepTutorial : Tutorial
    {
        #region Fields

        /// <summary>
        /// The step windows stay null until their start method runs, and Stop resets them to null;
        /// HideHighlight and Complete check them for null.
        /// </summary>
        public TutorialStep1 step1 = null;
        private TutorialStep2 step2 = null;
        protected TutorialCongratulate congratulate = null;

        protected delegate void TutorialDelegates();

        /// <summary>
        /// Optional; when set, Complete runs it before closing any window.
        /// </summary>
        protected TutorialDelegates CompleteTutorialDelegate;

        #endregion

        protected abstract TutorialStep1 GetFirstStep();

        protected abstract TutorialStep2 GetSecondStep();

        protected abstract TutorialCongratulate GetCongratulate();

        public abstract string GetStep1Header();

        public abstract string GetStep2Header();

        public abstract string GetStep1Description();

        public abstract string GetStep2Description();

        public abstract string GetCongratulationsDescription();

        public abstract string GetCongratulationsHeader();

        public abstract Position GetStep1Position(Window settingsWindow);

        public abstract Highlight GetStep1Highlight();

        public abstract Highlight GetStep2Highlight();

        public abstract void SetStep1HighlightPosition(Highlight highlight, Window settingsWindow);

        public abstract void SetStep2HighlightPosition(Highlight highlight, Position position);

        protected abstract bool SenderCanHideStep1Highlight<T>(Object sender);

        public abstract bool IsCorrectTutorialForClickedWindow(IReturnPosition window);

        #region Constructor

        protected TwoStepTutorial(GettingStarted gettingStarted)
            : base(gettingStarted)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// The controller stops the current tutorial before calling this, so any earlier step
        /// window is closed before a new step one is built.
        /// </summary>
        public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
        {
            step1 = GetFirstStep();
            if (step1 != null)
            {
                step1.DisplayStart(settingsWindow, tutorialController);
            }
        }

        /// <summary>
        /// Shows step two against the opened window; step one is not closed here.
        /// </summary>
        public void NextStep(IReturnPosition window, TutorialController tutorialController)
        {
            step2 = GetSecondStep();
            if (step2 != null)
            {
                step2.Display(window, tutorialController);
            }
        }

        public virtual Position GetStep2Position(IReturnPosition window)
        {
            return window.GetPosition();
        }

        /// <summary>
        /// Order matters: the congratulation window takes step two's window and controller, so it
        /// is shown before step two closes. Without step two, for example when completed from step
        /// one, only step one closes. The fields keep their references after closing.
        /// </summary>
        public override void Complete()
        {
            if (CompleteTutorialDelegate != null)
            {
                CompleteTutorialDelegate();
            }

            Close(step1);

            if (step2 != null)
            {
                congratulate = GetCongratulate();
                if (congratulate != null)
                {
                    congratulate.Display(step2.GetPositionWindow(), step2.GetController());
                    Close(step2);
                }
            }
        }

        /// <summary>
        /// Closes every window and clears the fields, so a later HideHighlight or Complete finds no
        /// steps.
        /// </summary>
        public override void Stop()
        {
            Close(step1);
            step1 = null;
            Close(step2);
            step2 = null;
            Close(congratulate);
            congratulate = null;
        }

        /// <summary>
        /// Null is ignored, so Stop can run at any stage.
        /// </summary>
        private void Close(Window window)
        {
            if (window != null)
            {
                window.Hide();
                window.Close();
            }
        }

        #region Highlight Operations

        /// <summary>
        /// Step two takes precedence, but it hides only when T is exactly this tutorial's runtime
        /// type. Otherwise step one hides when the subclass accepts the sender. A base type or any
        /// other T leaves step two showing.
        /// </summary>
        public void HideHighlight<T>(Object sender)
        {
            if (step2 != null && SenderCanHideStep2Highlight<T>())
            {
                step2.HideHighlight();
            }
            else if (step1 != null && SenderCanHideStep1Highlight<T>(sender))
            {
                step1.HideHighlight();
            }
        }

        /// <summary>
        /// Places the highlight's corner 7 up and left of the button position.
        /// </summary>
        public static void AdjustHighlightPositionForButton(Highlight highlight, Position position)
        {
            highlight.Left = position.Left - 7;
            highlight.Top = position.Top - 7;
        }

        protected static Highlight GetButtonHighlight()
        {
            return new Highlight(49, 49);
        }

        /// <summary>
        /// Returns a new Position; the input position is not changed.
        /// </summary>
        protected static Position GetRightButtonPosition(Position position)
        {
            return new Position
            {
                Left = position.Left + 35,
                Top = position.Top - 17
            };
        }

        /// <summary>
        /// Each button check compares the WPF Button name; a null sender or any sender that is not
        /// a Button gives false.
        /// </summary>
        protected bool IsChartSettingsButton(Object sender)
        {
            Button senderButton = sender as Button;
            return senderButton != null && senderButton.Name == "ChartSettingsButton";
        }

        protected bool IsChartStylesButton(Object sender)
        {
            Button senderButton = sender as Button;
            return senderButton != null && senderButton.Name == "ChartStylesButton";
        }

        protected bool IsReportSettingsButton(Object sender)
        {
            Button senderButton = sender as Button;
            return senderButton != null && senderButton.Name == "ShowReportSettings";
        }

        protected bool IsMoveChartButton(Object sender)
        {
            Button senderButton = sender as Button;
            return senderButton != null && senderButton.Name == "MoveChartButton";
        }

        protected bool IsDifferenceHighlightButton(Object sender)
        {
            Button senderButton = sender as Button;
            return senderButton != null && senderButton.Name == "DiffHighlightButton";
        }

        private bool SenderCanHideStep2Highlight<T>()
        {
            return typeof(T) == this.GetType();
        }

        #endregion

        #endregion
    }
}
