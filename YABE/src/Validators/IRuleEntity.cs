/*
 * Contract for entities that report their own validation rule violations.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace YABE.Validators
{
    interface IRuleEntity
    {
        List<RuleViolation> GetRuleViolations();
    }
}
