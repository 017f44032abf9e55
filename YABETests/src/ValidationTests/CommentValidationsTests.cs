/*
 * Tests the rule checks on Comment: Email present and well formed, Author and Comments not empty,
 * a frequency limit based on the commentor's latest comment, and the count from GetRuleViolations.
 * Each check returns null when it passes. Otherwise it returns a violation whose PropertyName and
 * ErrorMessage are compared with ErrorMessages constants. The frequency tests set the comment's
 * public commentDL field to a Rhino Mocks stub of ICommentDL, so the previous comment comes from
 * the stub rather than a data store.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Rhino.Mocks;
using YABE.Models;

namespace YABETests.ValidationTests
{
    [TestClass]
    public class CommentValidations
    {
        public CommentValidations()
        {
        }

        #region Additional test attributes

        #region Email Validation Tests

        /// <summary>
        /// Assigned by the MSTest runner; not read by these tests.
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
        public void CommentValidationShouldReturn_EmailNull_WhenEmailIsNullOrEmpty()
        {
            //Arrange Comment object
            Comment newcomment = new Comment();

            //Assert
            var violation = newcomment.ValidateEmailNotNull();
            // A default Comment has no Email, so ValidateEmailNotNull must report one.
            Assert.IsNotNull(violation);
            Assert.AreEqual("EmailNull", violation.PropertyName);
            Assert.AreEqual(ErrorMessages.EmailIsNull, violation.ErrorMessage);
        }

        [TestMethod]
        public void CommentValidationShouldReturn_NULL_WhenEmailIsNotNull()
        {
            //Arrange Comment object
            Comment newcomment = new Comment();
            // Any non-empty text passes this check because format is judged separately; "test"
            // passes here but fails ValidateEmailFormat below.
            newcomment.Email = "test";

            //Assert
            var violation = newcomment.ValidateEmailNotNull();
            Assert.IsNull(violation);
        }

        [TestMethod]
        public void CommentValidationShouldReturn_EmailPattern_WhenEmailFormatIsInvalid()
        {
            //Arrange Comment object
            Comment newcomment = new Comment();
            newcomment.Email = "test";

            //Assert
            var violation = newcomment.ValidateEmailFormat();
            Assert.IsNotNull(violation);
            Assert.AreEqual("EmailPattern", violation.PropertyName);
            // The violation also carries the rejected value, so the "test" assigned above must
            // come back unchanged in PropertyValue.
            Assert.AreEqual("test", violation.PropertyValue);
            Assert.AreEqual(ErrorMessages.EmailPattern, violation.ErrorMessage);
        }

        [TestMethod]
        public void CommentValidationShouldReturn_NoError_WhenEmailIsValid()
        {
            //Arrange Comment object
            Comment newcomment = new Comment();
            newcomment.Email = "test@test.com";

            //Assert
            var violation = newcomment.ValidateEmailFormat();
            Assert.IsNull(violation);
        }
        #endregion

        #region Author Validation Tests

        [TestMethod]
        public void CommentValidationShouldReturn_AuthorEmpty_WhenAuthorIsEmpty()
        {
            //Arrange Comment object
            Comment comment = new Comment();
           
            //Assert
            var violation = comment.CheckAuthorNotEmpty();
            // A new Comment leaves Author unset, which CheckAuthorNotEmpty must treat as empty.
            Assert.IsNotNull(violation);
            Assert.AreEqual("AuthorEmpty", violation.PropertyName);
            Assert.AreEqual(ErrorMessages.AuthorEmpty, violation.ErrorMessage);
        }

        [TestMethod]
        public void CommentValidationShouldReturn_NoError_WhenAuthorIsNOTEmpty()
        {
            //Arrange Comment object
            Comment comment = new Comment();
            comment.Author = "Test";

            //Assert
            var violation = comment.CheckAuthorNotEmpty();
            Assert.IsNull(violation);
        }

        #endregion

        #region Comments Validation Tests

        [TestMethod]
        public void CommentValidationShouldReturn_CommentsEmpty_WhenCommentsIsEmpty()
        {
            //Arrange Comment object
            Comment comment = new Comment();

            //Assert
            var violation = comment.CheckCommentsNotEmpty();
            // A new Comment leaves Comments unset, so CheckCommentsNotEmpty must report it.
            Assert.IsNotNull(violation);
            Assert.AreEqual("CommentsEmpty", violation.PropertyName);
            Assert.AreEqual(ErrorMessages.CommentsEmpty, violation.ErrorMessage);
        }

        [TestMethod]
        public void CommentValidationShouldReturn_NoError_WhenCommentsIsNOTEmpty()
        {
            //Arrange Comment object
            Comment comment = new Comment();
            comment.Comments = "test";

            //Assert
            var violation = comment.CheckCommentsNotEmpty();
            Assert.IsNull(violation);
        }

        #endregion

        #region Comment frequency validation Tests

        [TestMethod]
        public void CommentValidationShouldReturn_FrequentCommentor_WhenUserCommentsBefore30Secs()
        {
            //Arrange       
            MockRepository mockRepo = new MockRepository();
            // The stubbed data layer is where the frequency check gets the commentor's latest
            // comment.
            ICommentDL mockCommentDL = mockRepo.Stub<ICommentDL>();
            Comment latestCommentSupposedlyWasPostedBefore5Secs = new Comment();
            // Created is set five seconds after DateTime.Now, and the test expects the check to
            // treat that comment as too recent.
            latestCommentSupposedlyWasPostedBefore5Secs.Created = DateTime.Now.AddSeconds(5.0);
            using (mockRepo.Record())
            {
                // The stub answers only for the argument "test", the same value given to ClientIP
                // below, so the check must look the commentor up by ClientIP to receive this
                // comment.
                SetupResult.For(mockCommentDL.GetLatestCommentByCommentor("test"))
                    .Return(latestCommentSupposedlyWasPostedBefore5Secs);
            }

            Comment comment = new Comment();
            comment.ClientIP = "test";
            // In these tests, commentDL is how Comment gets its data layer; left unset, the
            // frequency check would have no latest comment to compare against.
            comment.commentDL = mockCommentDL;

            //Assert
            var violation = comment.CheckCommentorFrequency();
            Assert.IsNotNull(violation);
            Assert.AreEqual("FrequentCommentor", violation.PropertyName);
            Assert.AreEqual(ErrorMessages.FrequentCommentor, violation.ErrorMessage);
        }

        [TestMethod]
        public void CommentValidationShouldReturn_NoError_WhenUserCommented1MinuteAgo()
        {
            //Arrange       
            MockRepository mockRepo = new MockRepository();
            ICommentDL mockCommentDL = mockRepo.Stub<ICommentDL>();
            Comment latestCommentSupposedlyWasPostedBefore5Secs = new Comment();
            // One minute before now, which the test expects to fall outside the frequency limit,
            // so no violation.
            latestCommentSupposedlyWasPostedBefore5Secs.Created = DateTime.Now.Subtract(new TimeSpan(0,0,1,0));
            using (mockRepo.Record())
            {
                SetupResult.For(mockCommentDL.GetLatestCommentByCommentor("test"))
                    .Return(latestCommentSupposedlyWasPostedBefore5Secs);
            }

            Comment comment = new Comment();
            comment.ClientIP = "test";
            comment.commentDL = mockCommentDL;

            //Assert
            var violation = comment.CheckCommentorFrequency();
            // Null means the frequency rule passes for a commentor whose latest comment is a
            // minute old.
            Assert.IsNull(violation);
        }

        #endregion

        #region Get Rule Violations tests

        [TestMethod]
        public void CommentValidationsShouldReturn_5Violations()
        {

            /* Arrange */
            MockRepository mockRepo = new MockRepository();
            ICommentDL mockCommentDL = mockRepo.Stub<ICommentDL>();
            Comment latestCommentSupposedlyWasPostedBefore5Secs = new Comment();
            latestCommentSupposedlyWasPostedBefore5Secs.Created = DateTime.Now.AddSeconds(5.0);
            using (mockRepo.Record())
            {
                SetupResult.For(mockCommentDL.GetLatestCommentByCommentor("test"))
                    .Return(latestCommentSupposedlyWasPostedBefore5Secs);
            }

            // Only ClientIP and the stub are set, so Email, Author and Comments keep their
            // defaults and the latest comment is as recent as in the failing frequency test.
            Comment comment = new Comment();
            comment.ClientIP = "test";
            comment.commentDL = mockCommentDL;

            /* Act */
            var results = comment.GetRuleViolations();

            /* Assert */
            Assert.IsNotNull(results);
            // Expects exactly five violations for this comment, the same number as the individual
            // checks tested above.
            Assert.AreEqual(5, results.Count);
        }
        #endregion

        #endregion
    }
}
