/*
 * Tests Post's title and body checks and how GetRuleViolations combines them. CheckTitleValidation
 * and CheckBodyValidation return null for a filled field, or otherwise a violation with a fixed
 * PropertyName and message. GetRuleViolations should return a list, so a post missing only one
 * field yields exactly one violation.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using YABE.Models;

namespace YABETests.ValidationTests
{
    [TestClass]
    public class PostValidations
    {
        public PostValidations()
        {
        }

        #region Additional test attributes

        #region Title Validation Tests

        /// <summary>
        /// Assigned by the MSTest runner; unused here.
        /// </summary>
        private TestContext testContextInstance;
        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }

        [TestMethod]
        public void EmptyTitleShouldCause_PostTitleValidationError()
        {
            //Arrange Post object
            Post newpost = new Post();

            //Assert
            var violation = newpost.CheckTitleValidation();
            Assert.IsNotNull(violation);
            Assert.AreEqual("PostTitleEmpty", violation.PropertyName);
            // Compared with literal text here, while the GetRuleViolations test below compares
            // with ErrorMessages.PostTitleEmpty.
            Assert.AreEqual("Post title can't be empty", violation.ErrorMessage);
        }

        [TestMethod]
        public void FilledTitleShouldNOTCause_PostTitleValidationError()
        {
            //Arrange Post object
            Post newpost = new Post();
            // Any non-empty title makes CheckTitleValidation return null.
            newpost.Title = "TEST";

            //Assert
            var violation = newpost.CheckTitleValidation();
            Assert.IsNull(violation);

        }

        #endregion

        #region Body Validation Tests

        [TestMethod]
        public void EmptyBodyShouldCause_PostBodyValidationError()
        {
            //Arrange Post object
            Post newpost = new Post();

            //Assert
            var violation = newpost.CheckBodyValidation();
            Assert.IsNotNull(violation);
            Assert.AreEqual("PostBodyEmpty", violation.PropertyName);
            // Unlike the title test, the body message is checked against the ErrorMessages
            // constant.
            Assert.AreEqual(ErrorMessages.PostBodyEmpty, violation.ErrorMessage);
        }

        [TestMethod]
        public void FilledBodyShouldNOTCause_PostBodyValidationError()
        {
            //Arrange Post object
            Post newpost = new Post();
            newpost.Body = "TEST";

            //Assert
            var violation = newpost.CheckBodyValidation();
            Assert.IsNull(violation);
        }

        #endregion

        #region Get Post Violations Tests

        [TestMethod]
        public void PostGetRuleViolationShouldHave_TitleViolationOnly()
        {
            //Arrange Post object
            Post newpost = new Post();
            // Body is filled and Title is left unset, so only the title check should fail.
            newpost.Body = "TEST";

            //Assert
            var violations = newpost.GetRuleViolations();
            Assert.IsNotNull(violations);
            Assert.IsTrue(violations.Count == 1);
            // With a single entry, index 0 must be the title violation; the order between rules is
            // not tested.
            Assert.AreEqual("PostTitleEmpty", violations[0].PropertyName);
            Assert.AreEqual(ErrorMessages.PostTitleEmpty, violations[0].ErrorMessage);
        }

        [TestMethod]
        public void PostGetRuleViolationShouldHave_BodyRuleViolationOnly()
        {
            //Arrange Post object
            Post newpost = new Post();
            // The mirror case: Title is filled and Body unset, so only the body violation should
            // remain.
            newpost.Title = "TEST";

            //Assert
            var violations = newpost.GetRuleViolations();
            Assert.IsNotNull(violations);
            Assert.IsTrue(violations.Count == 1);
            Assert.AreEqual("PostBodyEmpty", violations[0].PropertyName);
            Assert.AreEqual(ErrorMessages.PostBodyEmpty, violations[0].ErrorMessage);
        }

        #endregion

        #endregion
    }
}
