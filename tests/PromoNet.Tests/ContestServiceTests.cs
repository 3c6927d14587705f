/*
 * Tests the contest service through its helper, against a service that is cleared before each
 * test. Each test gets a new promotion that ends ten days ahead and has one required custom field,
 * "colour". The tests cover reading the promotion back, uniqueness by email, the required-field
 * check, refusal once the service date passes the end, the winner list, bonus entries, the
 * province list and mail.
 */
namespace PromoNet.Tests {
    using System;
    using System.Linq;
    using Xunit;

    public class ContestServiceTests {
        private readonly TestServiceHelper test = new TestServiceHelper();
        private readonly ContestServiceHelper contest = new ContestServiceHelper();
        private readonly Promotion promo;

        /// <summary>
        /// xUnit builds a new instance for each test, so this clear and the promotion run before
        /// every test, and each test sees only its own entries.
        /// </summary>
        public ContestServiceTests() {
            this.test.ClearDatabase();
            this.promo = this.test.CreatePromotion("Summer Draw", 1, DateTime.Now.AddDays(10));
            this.test.CreateCustomField(this.promo.PromoId, 0, "colour", true);
        }

        /// <summary>
        /// Every entry uses the same name and the shared promotion; only the email and the required
        /// colour vary, so an empty colour should be refused with a single validation error.
        /// </summary>
        private ContestEntry Enter(string email, string colour) {
            ContestEntry entry = new ContestEntry { PromoId = this.promo.PromoId, FirstName = "Ann", LastName = "Lee", Email = email };
            entry.ExtraFields.Add(new ExtraField { FieldName = "colour", FieldValue = colour });
            return this.contest.CreateEntry(entry);
        }

        [Fact]
        public void PromotionWithRequiredFieldRoundTrips() {
            Promotion read = this.contest.GetPromotion(this.promo.PromoId.ToString());

            Assert.Equal(200, read.StatusCode);
            Assert.Equal("Summer Draw", read.PromoName);
            Assert.Equal("colour", read.ExtraFields.Single().FieldName);
            Assert.Equal(404, this.contest.GetPromotion("99").StatusCode);
        }

        [Fact]
        public void OnlyTheFirstEntryOfAnEmailIsUniqueAndTheRequiredFieldIsChecked() {
            ContestEntry first = this.Enter("ann@example.com", "red");
            Assert.Equal(200, first.StatusCode);
            Assert.True(first.IsUnique);

            // The same address in other letter case is expected not to be unique, so the email
            // match must ignore case.
            Assert.False(this.Enter("ANN@example.com", "blue").IsUnique);

            ContestEntry refused = this.Enter("bob@example.com", "");
            Assert.Equal(400, refused.StatusCode);
            Assert.Equal("colour", refused.ValidationErrors.Single().FieldName);
        }

        [Fact]
        public void EndedPromotionRefusesEntriesAndNamesItsFirstUniqueEntrant() {
            this.Enter("ann@example.com", "red");
            // Moves the service date eleven days on, one day past the end set ten days ahead in
            // the constructor, so the promotion has ended for the entry that follows.
            this.test.SetDateTime(11);

            Assert.Equal(400, this.Enter("bob@example.com", "red").StatusCode);
            // Ann entered before the end, so hers is the only entry that can be named, and the
            // list holds just this promotion.
            WinnerList winners = this.contest.GetWinnerLists().Single();
            Assert.Equal(this.promo.PromoId, winners.ListId);
            Assert.Equal("Ann Lee", winners.Content.Text);
        }

        [Fact]
        public void BonusEntryCopiesTheEntry() {
            ContestEntry first = this.Enter("ann@example.com", "red");
            ContestEntry bonus = this.contest.CreateBonusEntry(first.EntryId.ToString());

            // Reads the bonus back through the test service, so the assertions check what was
            // stored and not the reply to the create call.
            ContestEntry read = this.test.GetEntry(bonus.EntryId);
            Assert.NotEqual(first.EntryId, read.EntryId);
            Assert.True(read.IsBonus);
            Assert.Equal("ann@example.com", read.Email);
            Assert.Equal(404, this.contest.CreateBonusEntry("99").StatusCode);
        }

        [Fact]
        public void ProvincesAreListed() {
            Assert.Equal(13, this.contest.GetProvinces().Count);
        }

        [Fact]
        public void SentMailKeepsItsBody() {
            // The body holds markup, an apostrophe and an ampersand, which must come back
            // unchanged after the round trip.
            EmailItem sent = this.contest.SendMail(new EmailItem { To = "ann@example.com", Subject = "Hi", Body = "<b>You're in!</b> & more" });

            Assert.Equal(200, sent.StatusCode);
            Assert.Equal("<b>You're in!</b> & more", sent.Body);
        }
    }
}
