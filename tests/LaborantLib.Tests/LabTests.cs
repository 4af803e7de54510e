/*
 * Runs scripted labs through LabManager. Loading builds the scene by running Create, while Step
 * and CheckTable call the script's Step and Check. ReleaseLab empties the scene, and compile or
 * runtime errors go to the status label that TestHost exposes.
 */
using System;
using LaborantLib.Lab;
using Xunit;

namespace LaborantLib.Tests
{
    public class LabTests
    {
        public LabTests()
        {
            TestHost.Init();
        }

        [Fact]
        public void LoadScriptBuildsTheSceneStepRunsAndCheckAnswersUntilReleased()
        {
            string lab = TestHost.WriteLab(
                "static ObjectNode root;\n" +
                "public static void Create(ObjectNode on) { root = on; on.Create(\"box\", \"box\", 1, 2, 3); }\n" +
                "public static void Step() { root.Object(\"box\").angle += 1; }\n" +
                "public static bool Check() { return root.Object(\"box\").angle == 2; }");

            LabManager.LoadScript(lab);
            Assert.Equal("", TestHost.Label.Text);
            ObjectNode box = LabManager.on.Object("box");
            Assert.NotNull(box.model);
            // The box starts at angle 0, so Check stays false until two Step calls have added 1
            // each.
            Assert.False(LabManager.CheckTable());

            LabManager.Step();
            LabManager.Step();
            Assert.Equal(2f, box.angle);
            Assert.True(LabManager.CheckTable());

            LabManager.ReleaseLab();
            Assert.Empty(LabManager.on.m_objects);
        }

        [Fact]
        public void CheckCodeReportsTheErrorAndItsLineAndAcceptsGoodCode()
        {
            string bad = TestHost.WriteLab("public static void Create(ObjectNode on) { int x = ; }");

            Exception error = LabManager.CheckCode(bad);

            Assert.NotNull(error);
            Assert.Contains("error CS", error.Message);
            Assert.Equal(error.Message, TestHost.Label.Text);
            Assert.Equal(4, CodeHelper.GetErrorLine(error));

            Assert.Null(LabManager.CheckCode(TestHost.WriteLab("public static void Create(ObjectNode on) { }")));
            Assert.Equal("", TestHost.Label.Text);
        }

        [Fact]
        public void GetErrorLineGivesMinusOneWithoutALinePosition()
        {
            Assert.Equal(-1, CodeHelper.GetErrorLine(null));
            Assert.Equal(-1, CodeHelper.GetErrorLine(new Exception("no position")));
            // A position whose line is not a number gives −1, the same as no position at all.
            Assert.Equal(-1, CodeHelper.GetErrorLine(new Exception("lab(x,1) : error")));
            Assert.Equal(11, CodeHelper.GetErrorLine(new Exception("lab.cs(12,5) : error CS1002: ; expected")));
        }

        [Fact]
        public void ARuntimeErrorInTheLabShowsInTheStatusBar()
        {
            LabManager.LoadScript(TestHost.WriteLab("public static void Create(ObjectNode on) { on.Object(\"none\"); }"));

            // Object with an unknown name throws, and that exception's text must reach the label
            // instead of escaping LoadScript.
            Assert.NotEqual("", TestHost.Label.Text);
        }
    }
}
