/*
 * Carries the rule violations that failed validation in its public issues field.
 */
using System;
using System.Collections.Generic;

namespace YABE.Validators
{
    public class BLValidationException : Exception
    {
        public List<RuleViolation> issues;
        public BLValidationException(List<RuleViolation> violation)
        {
            // Stores the list itself, not a copy.
            issues = violation;
        }
    }
}
