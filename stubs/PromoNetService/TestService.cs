// Part of the stand-in for the PromoNet service (see Program.cs).
namespace PromoNet.Stubs {
    /// <summary>
    /// The test endpoints: they create data, shift the service clock and read entries back.
    /// </summary>
    public class TestService {
        public Promotion CreatePromotion(Promotion posted) {
            PromotionRecord record = new PromotionRecord {
                Type = posted.StatusCode,
                Promotion = new Promotion {
                    PromoId = Store.Promotions.Count + 1,
                    PromoName = posted.PromoName,
                    ClientName = posted.ClientName,
                    EndDate = posted.EndDate,
                    StatusCode = 200
                }
            };
            Store.Promotions.Add(record);
            return record.Promotion;
        }

        public Promotion CreateCustomField(string promoId, string type, string name, string isRequired) {
            PromotionRecord record = Store.Find(Store.Promotions, promoId);
            if (record == null) {
                return Store.Fail<Promotion>(404, "No promotion " + promoId);
            }

            record.Promotion.ExtraFields.Add(new ExtraField { FieldName = name });
            if (bool.Parse(isRequired)) {
                record.RequiredFields.Add(name);
            }
            return record.Promotion;
        }

        public void SetDateTime(string days) {
            Store.ClockDays = int.Parse(days);
        }

        public ContestEntry GetEntry(string entryId) {
            return Store.Find(Store.Entries, entryId) ?? Store.Fail<ContestEntry>(404, "No entry " + entryId);
        }

        public PollList CreateDemoPolls() {
            return new PollList {
                this.CreatePoll("Favourite season", "Summer", "Winter", "Autumn"),
                this.CreatePoll("Favourite snack", "Popcorn", "Chips", "Pretzels")
            };
        }

        public Poll CreatePoll(string name, params string[] labels) {
            Poll poll = new Poll { PollId = Store.Polls.Count + 1, Name = name, StartDate = Store.Now, EndDate = Store.Now.AddDays(30) };
            for (int i = 0; i < labels.Length; i++) {
                poll.Options.Add(new PollOption { OptionId = i + 1, Label = labels[i] });
            }
            Store.Polls.Add(poll);
            return poll;
        }
    }
}
