/*
 * Event data that carries one ContestEntry; the entry is fixed at construction and handlers can
 * only read it.
 */
namespace PromoNet {
    using System;
    public class EntryEventArgs: EventArgs {
        public ContestEntry Entry { get; private set; }

        public EntryEventArgs(ContestEntry entry) {
            this.Entry = entry;
        }
    }
}
