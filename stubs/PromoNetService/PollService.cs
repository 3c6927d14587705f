// Part of the stand-in for the PromoNet service (see Program.cs).
namespace PromoNet.Stubs {
    using System.Linq;

    public class PollService : IPollService {
        public Poll GetById(string pollId) {
            return Store.Find(Store.Polls, pollId) ?? Store.Fail<Poll>(404, "No poll " + pollId);
        }

        public Poll Vote(string pollId, PollVote vote) {
            Poll poll = Store.Find(Store.Polls, pollId);
            if (poll == null) {
                return Store.Fail<Poll>(404, "No poll " + pollId);
            }

            PollOption option = poll.Options.FirstOrDefault(o => o.OptionId == vote.OptionId);
            if (option == null || Store.Now < poll.StartDate || Store.Now > poll.EndDate) {
                return Store.Fail<Poll>(400, "The vote is not for an open poll's option.");
            }

            option.Count++;
            int votes = poll.Options.Sum(o => o.Count);
            foreach (PollOption each in poll.Options) {
                each.Percentage = each.Count * 100.0 / votes;
            }
            return poll;
        }

        public PollList GetPolls() {
            PollList polls = new PollList();
            polls.AddRange(Store.Polls);
            return polls;
        }
    }
}
