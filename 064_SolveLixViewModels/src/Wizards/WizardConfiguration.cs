/*
 * Combinable wizard option flags, each on its own bit. LeaveNotValidPage sets both leave bits, 4
 * and 8, so it equals 12.
 */
using System;

namespace SolveLix.ViewModels.Wizards
{
    [Flags]
    public enum WizardConfiguration
    {
        None = 0,

        ReadOnly = 1,
        
        StepByStep = 2,

        LeaveNotValidPageNextOnly = 4,

        LeaveNotValidPageBackOnly = 8,

        LeaveNotValidPage = LeaveNotValidPageNextOnly | LeaveNotValidPageBackOnly,
        
        CompleteNotValid = 16

    }
}
