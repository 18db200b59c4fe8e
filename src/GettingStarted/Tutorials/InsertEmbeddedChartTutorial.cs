/*
 * Walks the user through inserting an embedded variance chart from a named input range and then
 * moving it to a named destination range, as a linked chain of tutorial steps. StartTutorial first
 * looks up both worksheet names and returns without starting if either range is missing. Otherwise
 * it starts the base tutorial and subscribes DetectClick to sheet selection changes. Selecting
 * exactly the input range opens the add-in ribbon tab and advances past the first step, while
 * selecting only part of it shows a wrong-range message. CreateTutorialSteps dereferences both
 * ranges, so it depends on GetTutorialRanges having filled them.
 */
using AddinExpress.MSO;
using System;
using System.Collections.Generic;
using System.Windows;
using RalteTra.Forms;
using RalteTra.Forms.ChartInsertion;
using RalteTra.Forms.GettingStarted;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;
using XlBorderWeight = Microsoft.Office.Interop.Excel.XlBorderWeight;
using XlLineStyle = Microsoft.Office.Interop.Excel.XlLineStyle;

namespace RalteTra.GettingStarted.Tutorials
{
  public class InsertEmbeddedChartTutorial : MultiStepTutorial
  {
    /// <summary>
    /// Names the active worksheet must define; their RefersToRange values fill the two range fields
    /// below.
    /// </summary>
    const string INPUT_DATA_NAME = "InputData2";
    const string MOVE_TO_NAME = "MoveTo2";

    /// <summary>
    /// Null until GetTutorialRanges runs, and null again if a name is absent.
    /// </summary>
    Microsoft.Office.Interop.Excel.Range inputDataRange;
    Microsoft.Office.Interop.Excel.Range moveToDestinationRange;

    public InsertEmbeddedChartTutorial(GettingStarted gettingStarted) : base(gettingStarted)
    {
      // Completing this tutorial is reported back through the GettingStarted instance.
      base.CompleteTutorialDelegate = gettingStarted.CompleteEmbeddedChartTutorial;
    }

    public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
    {
      // If either range is missing, nothing is shown and no selection handler is attached.
      if (!GetTutorialRanges())
      {
        return;
      }
      base.StartTutorial(settingsWindow, tutorialController);
      // The handler is removed again either in DetectClick on a correct selection or in Stop.
      AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange += DetectClick;
    }

    bool GetTutorialRanges()
    {
      try
      {
        // The null-conditional turns a missing name into a null range, and the catch treats any
        // exception from the lookup as missing ranges.
        inputDataRange = WorksheetHelpers.GetNameFromActiveWorksheet(INPUT_DATA_NAME)?.RefersToRange;
        moveToDestinationRange = WorksheetHelpers.GetNameFromActiveWorksheet(MOVE_TO_NAME)?.RefersToRange;
        return inputDataRange != null && moveToDestinationRange != null;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Reacts to every selection change until the input range is selected exactly; selections
    /// outside the input range are ignored.
    /// </summary>
    private void DetectClick(object sender, object sheet, object changedRange)
    {
      Microsoft.Office.Interop.Excel.Range range = changedRange as Microsoft.Office.Interop.Excel.Range;
      if (range == null || this.inputDataRange == null)
        return;
      if (RangeHelpers.IsRangeSameAsRange(range, this.inputDataRange))
      {
        // The ribbon tab is activated so the variance icon highlighted in the next step is
        // visible.
        AddinModule.CurrentInstance.ActivateRibbonTab(AddinModule.CurrentInstance.RalteTraRibbon.Id);

        // A new delegate instance still removes the subscription, because delegate equality
        // compares the target object and the method.
        AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= new AddinExpress.MSO.ADXExcelSheet_EventHandler(this.DetectClick);
        if (this.IsFirstStep)
        {
          this.NextStep();
          return;
        }
      }
      else if (RangeHelpers.IsRangeWithinRange(range, this.inputDataRange))
      {
        // Reached when the selection lies within the input range but is not the whole range; the
        // current step's message is reused in place without animation.
        this.CurrentStep.StepMessage.Header.Text = Localizations.Tutorials.InsertMoveChartWrongRangeHeader;
        this.CurrentStep.StepMessage.Description.Text = Localizations.Tutorials.InsertMoveChartWrongRangeDescription;
        this.CurrentStep.StepMessage.ShouldAnimateWindow = false;
        this.CurrentStep.StepMessage.ShowMessage();
      }
    }

    public override void Stop()
    {
      base.Stop();
      AddinModule.CurrentInstance.ExcelEvents.SheetSelectionChange -= new AddinExpress.MSO.ADXExcelSheet_EventHandler(this.DetectClick);
    }

    public override bool ShouldPerform()
    {
      // Runs only while the embedded-chart tutorial is still pending and the move-chart tutorial
      // is not.
      return gettingStarted.ShouldShowEmbeddedChartTutorial() && !gettingStarted.ShouldShowMoveChartTutorial();
    }

    public override bool ShouldPerformOnWorkbookActivate()
    {
      return gettingStarted.ShouldShowEmbeddedChartTutorial() && !gettingStarted.ShouldShowMoveChartTutorial();
    }

    public override void Skip()
    {
      gettingStarted.SkipEmbeddedChartTutorial();
    }

    protected override void CreateTutorialSteps()
    {
      tutorialSteps = new LinkedList<TutorialStep>();

      var step = new TutorialStep("Step1");

      // Converts the range's point coordinates to screen pixels so step windows can be placed next
      // to the data.
      var inputDataPosition = DpiHelpers.PointsToScreenPixels(inputDataRange.Left, inputDataRange.Top);

      step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.InsertEmbeddedChartStep1Header, Localizations.Tutorials.InsertEmbeddedChartStep1Description);
      // Next is hidden because this step advances only when DetectClick sees the input range
      // selected.
      step.StepMessage.Next.Visibility = Visibility.Hidden;
      step.StepMessage.Left = inputDataPosition.Left - 12;
      step.StepMessage.Top = inputDataPosition.Top - 12;
      step.StepMessage.ShouldAnimateWindow = true;

      step.DataRange = inputDataRange;
      tutorialSteps.AddLast(step);

      step = new TutorialStep("Step2");
      step.Highlight = new Highlight(InsertionHelpers.GetVarianceRibbonIconWidth(), 77, 500);
      step.SetHighlightPosition = s =>
      {
        var position = InsertionHelpers.GetVarianceIconHighlightPosition();
        s.Highlight.Left = position.Left;
        // Lifts the highlight by its border height so it sits over the icon rather than below it.
        s.Highlight.Top = position.Top - s.Highlight.border.Height;
      };
      tutorialSteps.AddLast(step);

      step = new TutorialStep("Step3");
      step.Highlight = new Highlight(70, 70, 500);
      step.SetHighlightPosition = s =>
      {
        var position = InsertionHelpers.GetVarianceDotChartHighlightPosition();
        s.Highlight.Left = position.Left;
        s.Highlight.Top = position.Top;
      };
      step.Highlight.Topmost = true;
      tutorialSteps.AddLast(step);

      step = new TutorialStep("Step3.1");
      step.StepCustomAction = s =>
      {
        // Hands control to a separate lollipop chart tutorial, started with no settings window or
        // controller.
        LolipopChartTutorial tutorial = new LolipopChartTutorial(gettingStarted);
        tutorial.StartTutorial(null, null);
      };
      tutorialSteps.AddLast(step);

      step = new TutorialStep("Step3.2");
      step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.RelativeVarianceStep1Header, Localizations.Tutorials.RelativeVarianceStep1Description);
      // These offsets from the input data are the fallback position, used when no chart is active.
      step.StepMessage.Left = inputDataPosition.Left + 130;
      step.StepMessage.Top = inputDataPosition.Top - 60;
      step.StepMessage.ShouldAnimateWindow = true;
      // Once a chart is active, the message moves 30 px to the right of that chart's settings
      // button.
      step.SetMessagePosition = s =>
      {
        var moveChart = ChartHelpers.GetActiveChart();
        if (moveChart != null)
        {
          var position = GetSettingsButtonPosition(moveChart.chartSettingsButtons);
          s.StepMessage.Left = position.Left + 30;
          s.StepMessage.Top = position.Top;
        }
      };
      step.Highlight = new Highlight(225, 29, 100);
      step.SetHighlightPosition = s =>
      {
        var moveChart = ChartHelpers.GetActiveChart();
        if (moveChart != null)
        {
          var position = MoveChartTutorial.GetMoveChartPosition(moveChart.chartSettingsButtons);
          // The highlight follows the message rather than the chart; for example, a message at
          // (400, 200) gives a highlight at (405, 367).
          s.Highlight.Left = s.StepMessage.Left + 5;
          s.Highlight.Top = s.StepMessage.Top + 167;
        }
      };

      tutorialSteps.AddLast(step);

      step = new TutorialStep("Step4");
      step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.InsertEmbeddedChartStep4Header, Localizations.Tutorials.InsertEmbeddedChartStep4Description, true);
      step.StepMessage.Left = inputDataPosition.Left + 130;
      step.StepMessage.Top = inputDataPosition.Top + 60;
      step.StepMessage.ShouldAnimateWindow = true;
      step.SetMessagePosition = s =>
      {
        var activeChart = ChartHelpers.GetActiveChart();
        if (activeChart != null)
        {
          // Places the message at the middle of the active chart, shifted 12 px left.
          var chartWindowMiddle = AnimationHelpers.GetMiddleOfChartPosition(activeChart);
          s.StepMessage.Left = chartWindowMiddle.Left - 12;
          s.StepMessage.Top = chartWindowMiddle.Top;
        }
      };
      step.Highlight = new Highlight(49, 49, 500);
      step.SetHighlightPosition = s =>
      {
        var activeChart = ChartHelpers.GetActiveChart();
        if (activeChart != null)
        {
          var settingsButtonPosition = MoveChartTutorial.GetMoveChartPosition(activeChart.chartSettingsButtons);
          // Applies a 7 px up-left offset so the highlight surrounds the chart's move button.
          TwoStepTutorial.AdjustHighlightPositionForButton(s.Highlight, settingsButtonPosition);
        }
      };
      tutorialSteps.AddLast(step);

      step = new TutorialStep("Step5");
      step.StepCustomAction = currentStep =>
      {
        // Marks the target cells with a thin red dashed edge border so the user can see where to
        // move the chart.
        moveToDestinationRange.SetRangeEdgeBorders(XlLineStyle.xlDash, XlBorderWeight.xlThin, System.Drawing.Color.Red);
      };
      tutorialSteps.AddLast(step);

      step = new TutorialStep("Step6");
      // Setting DataRange ties this step to the destination cells, just as Step1 is tied to the
      // input cells.
      step.DataRange = moveToDestinationRange;
      var moveToDestinationPosition = DpiHelpers.PointsToScreenPixels(moveToDestinationRange.Left, moveToDestinationRange.Top);
      step.StepMessage = new TutorialStepMessage(Localizations.Tutorials.InsertEmbeddedChartStep6Header, Localizations.Tutorials.InsertEmbeddedChartStep6Description, true);
      // Anchors the message 12 px left of the destination range's top-left corner.
      step.StepMessage.Left = moveToDestinationPosition.Left - 12;
      step.StepMessage.Top = moveToDestinationPosition.Top;
      step.StepMessage.ShouldAnimateWindow = true;
      step.StepCustomAction = s =>
      {
        // Finishing the last step completes the tutorial, which runs the completion delegate set
        // in the constructor.
        Complete();
      };
      tutorialSteps.AddLast(step);
    }

    public static void AdjustHighlightPositionForButton(Highlight highlight, Position position)
    {
      // Moves the highlight 7 px up and left of the given position; a button at (300, 120) gives a
      // highlight at (293, 113).
      highlight.Left = position.Left - 7;
      highlight.Top = position.Top - 7;
    }

    static Position GetSettingsButtonPosition(Window settingsWindow)
    {
      // The passed window is expected to be a ChartSettingsButtons instance, whose
      // GetSettingsPosition supplies the coordinates.
      var settingsInstance = settingsWindow as ChartSettingsButtons;

      return settingsInstance.GetSettingsPosition();
    }
  }
}
