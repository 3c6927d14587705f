/*
 * Tests the poll service through its helper. Before each test the service is cleared and two demo
 * polls are created. The tests cover listing, vote counting with recomputed percentages, refusal
 * of an unknown option, and a Unicode poll name that survives being created and read back.
 */
namespace PromoNet.Tests {
    using System.Linq;
    using Xunit;

    public class PollServiceTests {
        private readonly TestServiceHelper test = new TestServiceHelper();
        private readonly PollServiceHelper polls = new PollServiceHelper();

        public PollServiceTests() {
            this.test.ClearDatabase();
            this.test.CreateDemoPolls();
        }

        [Fact]
        public void DemoPollsAreListed() {
            PollList all = this.polls.GetAll();

            Assert.Equal(2, all.Count);
            Assert.All(all, poll => Assert.Equal(3, poll.Options.Count));
        }

        [Fact]
        public void VotesAreCountedAndPercentagesRecomputed() {
            Poll poll = this.polls.GetAll().First();
            // Two votes for the first option and one for the second give counts 2, 1, 0, so the
            // percentages are 200/3 ≈ 66.67 and 100/3 ≈ 33.33, compared to two decimal places.
            this.polls.Vote(poll.PollId, poll.Options[0].OptionId, "127.0.0.1", "a");
            this.polls.Vote(poll.PollId, poll.Options[0].OptionId, "127.0.0.1", "b");
            Poll voted = this.polls.Vote(poll.PollId, poll.Options[1].OptionId, "127.0.0.1", "c");

            Assert.Equal(new[] { 2, 1, 0 }, voted.Options.Select(o => o.Count));
            Assert.Equal(66.67, voted.Options[0].Percentage, 2);
            Assert.Equal(33.33, voted.Options[1].Percentage, 2);
            // Option 99 is not in the poll, so the vote is refused with 400.
            Assert.Equal(400, this.polls.Vote(poll.PollId, 99, "127.0.0.1", "d").StatusCode);
        }

        [Fact]
        public void PollNameKeepsItsUnicode() {
            // The accented letters check that characters outside ASCII come back unchanged through
            // create and read.
            Poll created = this.test.CreatePoll("Été à Montréal");

            Assert.Equal("Été à Montréal", this.polls.Get(created.PollId).Name.Text);
        }
    }
}
