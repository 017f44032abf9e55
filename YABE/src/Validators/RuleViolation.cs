/*
 * Holds one validation failure: the property's name, the value that failed and the message. All
 * three are set once by the constructor, since their setters are private.
 */
namespace YABE.Validators {
    public class RuleViolation {
        public string PropertyName { get; private set; }
        public object PropertyValue { get; private set; }
        public string ErrorMessage { get; private set; }

        public RuleViolation(string propertyName, object propertyValue, string errorMessage) {
            PropertyName = propertyName;
            PropertyValue = propertyValue;
            ErrorMessage = errorMessage;
        }
    }
}
