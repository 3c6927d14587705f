// Part of the stand-in for the PromoNet service (see Program.cs).
namespace PromoNet.Stubs {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// A stored promotion with what the service keeps beside it.
    /// </summary>
    public class PromotionRecord {
        public Promotion Promotion { get; set; }
        public int Type { get; set; }
        public List<string> RequiredFields { get; private set; }

        public PromotionRecord() {
            this.RequiredFields = new List<string>();
        }
    }

    /// <summary>
    /// The stand-in service's in-memory data and clock. Ids are the list position plus one, since
    /// nothing but a clear removes promotions, entries, emails or polls.
    /// </summary>
    public static class Store {
        public static readonly List<PromotionRecord> Promotions = new List<PromotionRecord>();
        public static readonly List<ContestEntry> Entries = new List<ContestEntry>();
        public static readonly List<EmailItem> Emails = new List<EmailItem>();
        public static readonly List<Poll> Polls = new List<Poll>();
        public static readonly Dictionary<string, FileDefinition> Files = new Dictionary<string, FileDefinition>();

        /// <summary>
        /// Days that the service clock runs ahead of the real time.
        /// </summary>
        public static int ClockDays { get; set; }

        public static DateTime Now {
            get { return DateTime.Now.AddDays(ClockDays); }
        }

        public static void Clear() {
            Promotions.Clear();
            Entries.Clear();
            Emails.Clear();
            Polls.Clear();
            Files.Clear();
            ClockDays = 0;
        }

        public static TType Find<TType>(List<TType> items, string id) where TType : class {
            int index;
            return int.TryParse(id, out index) && index > 0 && index <= items.Count ? items[index - 1] : null;
        }

        public static TType Fail<TType>(int statusCode, string message) where TType : IServiceResponse, new() {
            return new TType { StatusCode = statusCode, ErrorMessage = message };
        }

        public static TType Copy<TType>(TType item) {
            XmlSerializer serializer = new XmlSerializer(typeof(TType));
            using (MemoryStream stream = new MemoryStream()) {
                serializer.Serialize(stream, item);
                stream.Position = 0;
                return (TType)serializer.Deserialize(stream);
            }
        }
    }
}
