/*
 * Checks that AdminController's actions each return a non-null ActionResult, without looking at
 * view names or models. Most tests use the parameterless constructor. The List test instead passes
 * in a Rhino Mocks stub of IPostDL whose GetPostMonths returns an empty list, so List runs without
 * a real data layer.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using YABE.Controllers;
using Rhino.Mocks;
using YABE.Models;
using System.Web.Mvc;

namespace YABETests.Controllers
{
    /// <summary>
    /// Summary description for AdminControllerTests
    /// </summary>
    [TestClass]
    public class AdminControllerTest
    {
        public AdminControllerTest()
        {
        }

        #region Controller Has Methods Test

        /// <summary>
        /// Backing field for TestContext, which the MSTest runner assigns; no test here reads it.
        /// </summary>
        private TestContext testContextInstance;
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
        public void AdminControllerShouldHave_IndexMethod()
        {
            /* Arrange */
            AdminController controller = new AdminController();

            /* Act */
            ActionResult index = controller.Index();

            /* Assert */
            Assert.IsNotNull(index);
        }

        [TestMethod]
        public void AdminControllerShouldHave_AboutMethod()
        {
            /* Arrange */
            AdminController controller = new AdminController();

            /* Act */
            ActionResult about = controller.About();

            /* Assert */
            Assert.IsNotNull(about);
        }

        [TestMethod]
        public void AdminControllerShouldHaveListMethod()
        {
            /* Arrange */
            MockRepository mockRepo = new MockRepository();
            // A stub rather than a strict mock, so calls that were not set up return defaults
            // instead of failing the test.
            IPostDL postDL = mockRepo.Stub<IPostDL>();

            // Disposing the Record block switches the repository to replay, so GetPostMonths
            // returns the empty list once List calls it.
            using (mockRepo.Record())
            {
                SetupResult.For(postDL.GetPostMonths())
                    .Return(new List<DateTime>());
            }

            // The IPostDL constructor is the only way the stub reaches the controller's List
            // action.
            AdminController controller = new AdminController(postDL);

            /* Act */
            ActionResult index = controller.List();

            /* Assert */
            Assert.IsNotNull(index);
        }

        [TestMethod]
        public void AdminControllerShouldHave_LoginMethod()
        {
            /* Arrange */
            MockRepository mockRepo = new MockRepository();

            AdminController controller = new AdminController();


            /* Act */
            ActionResult login = controller.Login(string.Empty);

            /* Assert */
            Assert.IsNotNull(login);
        }

        /// <summary>
        /// ValidateLogin gets three empty strings, and any non-null result passes, whatever the
        /// validation outcome.
        /// </summary>
        [TestMethod]
        public void AdminControllerShouldHave_ValidationLoginMethod()
        {
            /* Arrange */

            AdminController controller = new AdminController();


            /* Act */
            ActionResult validationLogin = controller.ValidateLogin(string.Empty,
                string.Empty, string.Empty);

            /* Assert */
            Assert.IsNotNull(validationLogin);
        }

        #endregion
    }
}
