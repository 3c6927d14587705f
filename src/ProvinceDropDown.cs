/*
 * Drop-down list that rebuilds its items from the contest service on every load. It adds a
 * placeholder first and then one item per province keyed by id. After that it restores the earlier
 * selection and, when IsFrench is set, replaces known English names with French ones. Render
 * writes the select and option tags itself, using the control ID as both the id and the name.
 */
namespace PromoNet {
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class ProvinceDropDown : DropDownList {
        public bool IsFrench { get; set; }
        public Dictionary<string, string> Translations { get; private set; }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            // Items are added on every load, so those that view state restored on a postback go
            // first; the posted selection is set again on the new items below.
            string selectedValue = this.SelectedValue;
            this.Items.Clear();

            string originalText = this.Text;
            if (string.IsNullOrEmpty(originalText)) {
                originalText = "Select One";
            }

            // The placeholder's value is empty, so the length check below never restores it as a
            // selection.
            this.Items.Add(new ListItem(originalText, ""));

            var helper = new ContestServiceHelper();
            // This makes one service call on every load, postbacks included.
            var definitions = helper.GetProvinces();

            foreach (ProvinceDefinition item in definitions) {
                this.Items.Add(new ListItem(item.Name, item.Id.ToString()));
            }
            ListItem selected = this.Items.FindByValue(selectedValue);
            // If the earlier value is no longer among the provinces, no item is explicitly
            // selected.
            if (selectedValue.Length > 0 && selected != null) {
                selected.Selected = true;
            }

            // The translations are rebuilt on each load, and keys must match item text exactly,
            // case included.
            this.Translations = new Dictionary<string,string>();
            Translations.Add("Select One", "Choisissez une réponse");
            Translations.Add("British Columbia", "Colombie-Britannique");
            Translations.Add("New Brunswick", "Nouveau-Brunswick");
            Translations.Add("Newfoundland", "Terre-Neuve");
            Translations.Add("Nova Scotia", "Nouvelle-Écosse");
            Translations.Add("Northwest Territories", "Territoires du N.-O.");
            Translations.Add("Prince Edward Island", "Île-du-Prince-Édouard");
            Translations.Add("Quebec", "Québec");
            if (IsFrench) {
                SetupFrench();
            }
        }
        private void SetupFrench() {
            string translation = string.Empty;

            for (int i = 0; i < this.Items.Count; i++) {
                // TryGetValue sets translation to null on a miss, so items without a translation
                // keep their text.
                Translations.TryGetValue(this.Items[i].Text, out translation);
                if (!string.IsNullOrEmpty(translation)) {
                    this.Items[i].Text = translation;
                }
            }
        }

        protected override void Render(HtmlTextWriter writer) {
            // Both attributes take the bare ID, not ClientID or UniqueID.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ID);
            writer.RenderBeginTag(HtmlTextWriterTag.Select);

            foreach (ListItem item in this.Items) {
                if (item.Selected) {
                    // Attributes added before RenderBeginTag attach to the next tag, which here is
                    // the option that RenderOption writes.
                    writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                }
                this.RenderOption(writer, item.Text, item.Value);
            }

            writer.RenderEndTag();
        }

        private void RenderOption(HtmlTextWriter output, string text, string value) {
            output.AddAttribute(HtmlTextWriterAttribute.Value, value);
            output.RenderBeginTag(HtmlTextWriterTag.Option);
            output.Write(text);
            output.RenderEndTag();
        }
    }
}
