/*
 * Runs a tutorial as an ordered chain of steps that a subclass supplies through
 * CreateTutorialSteps. StartTutorial fills the list and executes the first step. NextStep finishes
 * the current step and executes the following one. Moving past the end stops the tutorial, and the
 * completion delegate fires only if the last step reports it was completed. CurrentStepNode and
 * CurrentStep move together through the shared linked list.
 */
using System.Collections.Generic;
using System.Windows;

namespace RalteTra.GettingStarted
{
  public abstract class MultiStepTutorial : Tutorial
  {

    protected delegate void TutorialDelegates();
    protected LinkedList<TutorialStep> tutorialSteps;
    private LinkedListNode<TutorialStep> CurrentStepNode;
    public TutorialStep CurrentStep { get; private set; }

    protected TutorialDelegates CompleteTutorialDelegate = null;

    public virtual bool Completed
    {
      get { return false; }
    }

    /// <summary>
    /// Subclasses add their steps to tutorialSteps here; StartTutorial calls it before reading the
    /// list.
    /// </summary>
    protected abstract void CreateTutorialSteps();

    public MultiStepTutorial(GettingStarted gettingStarted) : base(gettingStarted) {
      this.tutorialSteps = new LinkedList<TutorialStep>();
    }

    public override void StartTutorial(Window settingsWindow, TutorialController tutorialController)
    {
      CreateTutorialSteps();
      // With no steps the tutorial does nothing and CurrentStep stays unset.
      if (this.tutorialSteps.Count == 0)
      {
        return;
      }
      this.CurrentStepNode = this.tutorialSteps.First;
      this.CurrentStep = this.CurrentStepNode.Value;
      this.CurrentStep.ExecuteStep();
    }

    public void NextStep()
    {
      CurrentStepNode = CurrentStepNode?.Next;
      if (CurrentStepNode != null)
      {
        CurrentStep?.FinishStep(true);
        CurrentStep = CurrentStepNode.Value;
        CurrentStep?.ExecuteStep();
      }
      else
      {
        // Stop finishes the last step as successful; completion fires only if that step set
        // StepCompleted.
        Stop();
        if (tutorialSteps.Last?.Value?.StepCompleted == true) {
          Complete();
        }
      }
    }

    public override void Complete()
    {
      this.CompleteTutorialDelegate?.Invoke();
    }
    

    public override void Stop() {
      CurrentStep?.FinishStep(true);
      CloseAllHighlights();
    }

    public void CloseAllHighlights() {
      foreach (var step in this.tutorialSteps) {
        step.CloseHighlight();
      }
    }

    public void HideHighlight<T>()
    {
      if (SenderCanHideHighlight<T>()) {
        CurrentStep?.CloseHighlight();
      }
    }

    public override void Skip() {
      CurrentStep?.FinishStep(false);
    }

    public virtual bool IsFirstStep => this.CurrentStep?.Name == "Step1";

    public virtual bool IsSecondStep => this.CurrentStep?.Name == "Step2";

    public virtual bool IsThirdStep => this.CurrentStep?.Name == "Step3";
    
    private bool SenderCanHideHighlight<T>()
    {
      // Only the tutorial's own concrete type or the base Tutorial type may close the current
      // highlight.
      return typeof(T) == GetType() || typeof(T) == typeof(Tutorial);
    }
  }
}
