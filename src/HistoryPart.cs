/*
 * An ordered list of story steps for one level and boss, walked with a cursor. GetCurrentStep
 * returns the step at the cursor and StepCompleted advances it. Restart and OnEnable set it back
 * to zero. IsOnCurrentStage reports whether the step at the cursor is meant for a given moment.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/HistoryPart")]
public class HistoryPart : ScriptableObject {

    public List<Step> steps;


    private int currentStep;
    
    public BossController.BossType bossForLevel;
    public int level;
    
    private void OnEnable()
    {
        if(steps == null)
        {
            steps = new List<Step>();
        }

        currentStep = 0;
    }


    public void Restart()
    {
        currentStep = 0;
    }

    public void Remove(Step step)
    {
        // Builds a new list rather than removing in place, so steps ends up referring to a fresh
        // list object. Only the first matching entry is dropped.
        List<Step> listaStep = new List<Step>();
        steps.ForEach(item =>
        {
            listaStep.Add(item);
        });
        listaStep.Remove(step);

        steps = listaStep;
    }

    public Step GetCurrentStep()
    {
        return steps[currentStep];
    }

    public void StepCompleted()
    {
        currentStep++;
    }

    public bool IsOnCurrentStage(HistoryManager.WhenHistory when)
    {
        // Once the cursor has moved past the last step, this returns false instead of indexing out
        // of range.
        if (steps.Count > currentStep)
        {

            return when == steps[currentStep].cuando;
        }
        else
        {
            return false;
        }
    }

    
}
