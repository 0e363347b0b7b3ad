/*
 * Tests the Unpin All command from start to finish. Each test loads a text model through
 * TestSupport, presses the command on the host, then checks the message written to the output and
 * the Pinned state of named elements. Across the four tests the expected message changes with the
 * outcome: every pinned element unpinned, nothing pinned, a mix of successes and failures, and
 * failures only.
 */
using Xunit;

namespace Talrinix.Tests
{
    public class UnpinAllTests
    {
        [Fact]
        public void UnpinAllUnpinsEveryPinnedElement()
        {
            // The using block disposes the TestSupport at the end of each test, so no model
            // carries over between tests.
            using (TestSupport t = new TestSupport())
            {
                // Three of the four elements are pinned and W3 is not, so the expected count of 3
                // shows that unpinned elements are left out of the count.
                t.OpenModel(@"
level name=L1 elevation=0
wall name=W1 level=L1 box=0,0,0,10,1,10 pinned=1
wall name=W2 level=L1 box=0,5,0,10,6,10 pinned=1
floor name=F1 level=L1 box=0,0,-1,10,10,0 pinned=1
wall name=W3 level=L1 box=0,8,0,10,9,10
");
                t.Host.Press("Unpin All");
                Assert.Contains("Unpin: Unpinned 3 elements.", t.Output);
                Assert.False(t.Named("W1").Pinned || t.Named("W2").Pinned || t.Named("F1").Pinned);
            }
        }

        [Fact]
        public void UnpinAllReportsWhenNothingIsPinned()
        {
            using (TestSupport t = new TestSupport())
            {
                t.OpenModel("level name=L1 elevation=0\nwall name=W1 level=L1 box=0,0,0,10,1,10\n");
                t.Host.Press("Unpin All");
                Assert.Contains("Unpin: No elements to unpin.", t.Output);
            }
        }

        [Fact]
        public void ElementsThatFailToUnpinAreCountedApart()
        {
            using (TestSupport t = new TestSupport())
            {
                // W2 carries pinlocked=1, which makes its unpin fail in this model, giving one
                // success and one failure.
                t.OpenModel(@"
level name=L1 elevation=0
wall name=W1 level=L1 box=0,0,0,10,1,10 pinned=1
wall name=W2 level=L1 box=0,5,0,10,6,10 pinned=1 pinlocked=1
");
                t.Host.Press("Unpin All");
                // Contains matches this exact text, including the capital E in the failure part,
                // so any change to the wording breaks the test.
                Assert.Contains("Unpin: Unpinned 1 element(s), but failed to unpin 1 Element(s).", t.Output);
                Assert.False(t.Named("W1").Pinned);
                Assert.True(t.Named("W2").Pinned);
            }
        }

        [Fact]
        public void OnlyFailuresAreReportedAsFailures()
        {
            using (TestSupport t = new TestSupport())
            {
                // The only pinned element is locked, so the success count is zero and the message
                // drops its success part.
                t.OpenModel("level name=L1 elevation=0\nwall name=W2 level=L1 box=0,5,0,10,6,10 pinned=1 pinlocked=1\n");
                t.Host.Press("Unpin All");
                Assert.Contains("Unpin: Failed to unpin 1 element(s).", t.Output);
            }
        }
    }
}
