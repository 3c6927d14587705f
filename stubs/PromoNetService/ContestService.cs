// Part of the stand-in for the PromoNet service (see Program.cs).
namespace PromoNet.Stubs {
    using System.Linq;

    public class ContestService : IContestService {
        private static readonly string[][] Provinces = {
            new[] { "Alberta", "AB" }, new[] { "British Columbia", "BC" }, new[] { "Manitoba", "MB" },
            new[] { "New Brunswick", "NB" }, new[] { "Newfoundland", "NL" }, new[] { "Nova Scotia", "NS" },
            new[] { "Northwest Territories", "NT" }, new[] { "Nunavut", "NU" }, new[] { "Ontario", "ON" },
            new[] { "Prince Edward Island", "PE" }, new[] { "Quebec", "QC" }, new[] { "Saskatchewan", "SK" },
            new[] { "Yukon", "YT" }
        };

        public Promotion GetPromotion(string promoId) {
            PromotionRecord record = Store.Find(Store.Promotions, promoId);
            return record != null ? record.Promotion : Store.Fail<Promotion>(404, "No promotion " + promoId);
        }

        public ProvinceDefinitionList GetProvinces() {
            ProvinceDefinitionList list = new ProvinceDefinitionList();
            for (int i = 0; i < Provinces.Length; i++) {
                list.Add(new ProvinceDefinition { Id = i + 1, Name = Provinces[i][0], Abbreviation = Provinces[i][1] });
            }
            return list;
        }

        public ContestEntry CreateEntry(ContestEntry entry) {
            PromotionRecord record = Store.Find(Store.Promotions, entry.PromoId.ToString());
            if (record == null) {
                return Store.Fail<ContestEntry>(404, "No promotion " + entry.PromoId);
            }
            if (record.Promotion.EndDate < Store.Now) {
                return Store.Fail<ContestEntry>(400, "The promotion has ended.");
            }

            ContestEntry refused = Store.Fail<ContestEntry>(400, "The entry is not valid.");
            Require(refused, "firstname", entry.FirstName);
            Require(refused, "lastname", entry.LastName);
            Require(refused, "email", entry.Email);
            foreach (string name in record.RequiredFields) {
                ExtraField field = entry.ExtraFields.FirstOrDefault(f => f.FieldName.IsEqualTo(name));
                Require(refused, name, field == null ? null : field.FieldValue);
            }
            if (refused.ValidationErrors.Count > 0) {
                return refused;
            }

            entry.IsUnique = !Store.Entries.Any(e => e.PromoId == entry.PromoId && e.Email.IsEqualTo(entry.Email));
            return Add(entry);
        }

        public ContestEntry CreateBonusEntry(string entryId) {
            ContestEntry original = Store.Find(Store.Entries, entryId);
            if (original == null) {
                return Store.Fail<ContestEntry>(404, "No entry " + entryId);
            }

            ContestEntry bonus = Store.Copy(original);
            bonus.IsBonus = true;
            bonus.IsUnique = false;
            return Add(bonus);
        }

        public EmailItem SendMail(EmailItem item) {
            if (string.IsNullOrEmpty(item.To)) {
                return Store.Fail<EmailItem>(400, "An email needs a recipient.");
            }

            item.EmailId = Store.Emails.Count + 1;
            item.DateCreated = Store.Now;
            item.StatusCode = 200;
            Store.Emails.Add(item);
            return item;
        }

        public WinnerListList GetWinnerLists() {
            WinnerListList lists = new WinnerListList();
            foreach (Promotion promo in Store.Promotions.Select(r => r.Promotion).Where(p => p.EndDate < Store.Now)) {
                ContestEntry winner = Store.Entries.FirstOrDefault(e => e.PromoId == promo.PromoId && e.IsUnique);
                if (winner != null) {
                    lists.Add(new WinnerList { ListId = promo.PromoId, PromoName = promo.PromoName, Content = winner.FirstName + " " + winner.LastName });
                }
            }
            return lists;
        }

        private static void Require(ContestEntry refused, string name, string value) {
            if (string.IsNullOrEmpty(value)) {
                refused.ValidationErrors.Add(new ValidationError { FieldName = name, ErrorMessage = name + " is required." });
            }
        }

        private static ContestEntry Add(ContestEntry entry) {
            entry.EntryId = Store.Entries.Count + 1;
            entry.DateCreated = Store.Now;
            entry.StatusCode = 200;
            Store.Entries.Add(entry);
            return entry;
        }
    }
}
