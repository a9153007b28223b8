/*
 * Builds a plot wizard over a map editor taken from the loader: it lists the route overlays,
 * collects a print template, title mode, output folders and PDF DPI, and saves each choice to
 * profile strings as it changes. On OK, makePlots stamps the current SWD with a GUID and measures
 * the template in a scratch SWD. For each ticked overlay it then shows only that overlay and
 * builds a new SWD from the template. It centres and scales the photo item on the route and fills
 * the ppi:, title and ^(...) text before saving an SWD and/or exporting a PDF. After closing each
 * SWD it reacquires the map editor and uses the GUID to find the original window again. The shared
 * _sis handle is replaced on every close, so later calls use the newest takeover.
 */
using Cadcorp.SIS.GisLink.Library;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace RoutesToSchool
{
    public partial class FormPlot : Form
    {
        /// <summary>
        /// Map editor handle that every method works through. makePlots disposes it and takes over
        /// a new one after each SWD it closes, and FormClosing disposes whichever one is current.
        /// </summary>
        private MapEditor _sis;
        /// <summary>
        /// Source of fresh map editor takeovers once _sis has been disposed in makePlots.
        /// </summary>
        private loader _loader;
        /// <summary>
        /// Configuration XML that makePlots reads for the item margin in centimetres.
        /// </summary>
        private XmlDocument _configFile;
        /// <summary>
        /// GUID written to the BPguid$ property at the start of makePlots and matched by
        /// ensureCorrectSwdCurrent to find the source window again.
        /// </summary>
        private string _guid = "";

        /// <summary>
        /// The takeover is held for the form's lifetime, so FormPlot_Load and the event handlers
        /// can use _sis straight away.
        /// </summary>
        public FormPlot(loader loader, XmlDocument configFile)
        {
            InitializeComponent();
            _loader = loader;
            _sis = loader.SIS.TakeoverMapEditor();
            _configFile = configFile;
        }

        /// <summary>
        /// Restores the dialog from profile strings. Setting a checkbox or radio button here fires
        /// its CheckedChanged handler, which enables the related controls and writes the value back
        /// to the profile.
        /// </summary>
        private void FormPlot_Load(object sender, EventArgs e)
        {
            populatePrintTemplateCombo(comboBoxPrintTemplate, _sis.GetProfileStr("RoutesToSchool::PrintTemplate$", "RoutesToSchool.A4 Portrait"));
            populateRouteOverlaysList();
            // This text class filter is created once here and is reused later by makePlots
            // (combined into TextMapPrompt) and by checkForSecondaryAnnotation, so it must exist
            // before OK is pressed.
            _sis.CreateClassTreeFilter("BookPlotter.TextFilter", "-Item +Text");

            textBoxFolderPDF.Text = _sis.GetProfileStr("RoutesToSchool::PDF::Folder$", "");
            checkBoxPDF.Checked = _sis.GetProfileStr("RoutesToSchool::PDF::Save$", "No") == "Yes";
            selectDpi(_sis.GetProfileStr("RoutesToSchool::PDF::DPI$", "300"));
            // A saved folder that no longer exists is blanked only in the text box; the profile
            // keeps the old path until a new one is browsed.
            if (!string.IsNullOrWhiteSpace(textBoxFolderPDF.Text) && !Directory.Exists(textBoxFolderPDF.Text))
            {
                textBoxFolderPDF.Text = "";
            }

            textBoxFolderSWD.Text = _sis.GetProfileStr("RoutesToSchool::SWD::Folder$", "");
            checkBoxSWD.Checked = _sis.GetProfileStr("RoutesToSchool::SWD::Save$", "No") == "Yes";
            if (!string.IsNullOrWhiteSpace(textBoxFolderSWD.Text) && !Directory.Exists(textBoxFolderSWD.Text))
            {
                textBoxFolderSWD.Text = "";
            }
            // Any value other than "Overlay", such as "UserInput", selects the custom title. The
            // radio handlers then enable or disable textBoxTitle.
            if (_sis.GetProfileStr("RoutesToSchool::TitleMode$", "Overlay") == "Overlay")
            {
                radioButtonTitleOverlayName.Checked = true;
            }
            else
            {
                radioButtonTitle.Checked = true;
            }
        }

        /// <summary>
        /// Disposes the current takeover, which after a plot run is the last one obtained in
        /// makePlots rather than the one from the constructor.
        /// </summary>
        private void FormPlot_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_sis != null)
            {
                _sis.Dispose();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks in a fixed order: ticked overlays, then a non-blank title when the custom title
        /// is chosen, then at least one output. Each failed check stops with its own warning. Past
        /// that point the template, PDF folder and DPI, and SWD folder checks all run and may each
        /// show a warning. Plotting starts only if none failed, and the form then closes.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (checkedListBoxRouteOverlays.CheckedItems.Count > 0)
            {
                if (!(radioButtonTitle.Checked && string.IsNullOrWhiteSpace(textBoxTitle.Text)))
                {
                    if (checkBoxPDF.Checked || checkBoxSWD.Checked)
                    {
                        bool valid = true;

                        if (comboBoxPrintTemplate.SelectedIndex == -1)
                        {
                            MessageBox.Show(new Form { TopMost = true }, "No print template selected", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            valid = false;
                        }

                        if (checkBoxPDF.Checked)
                        {
                            // The DPI is only checked once the PDF folder exists, so a missing
                            // folder and a missing DPI produce just the folder warning.
                            if (Directory.Exists(textBoxFolderPDF.Text))
                            {
                                if (comboBoxPdfDpi.SelectedIndex == -1)
                                {
                                    MessageBox.Show(new Form { TopMost = true }, "No DPI selected for PDF output", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    valid = false;
                                }
                            }
                            else
                            {
                                MessageBox.Show(new Form { TopMost = true }, "Folder for PDFs does not exist", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                valid = false;
                            }
                        }

                        if (checkBoxSWD.Checked && !Directory.Exists(textBoxFolderSWD.Text))
                        {
                            MessageBox.Show(new Form { TopMost = true }, "Folder for SWDs does not exist", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            valid = false;
                        }

                        if (valid)
                        {
                            makePlots();
                            this.Close();
                        }
                    }
                    else
                    {
                        MessageBox.Show(new Form { TopMost = true }, "No output has been selected", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show(new Form { TopMost = true }, "No title has been entered", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show(new Form { TopMost = true }, "No route overlays are ticked", Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Fills the combo from the print template catalog and selects itemToSelect if it is
        /// present. Setting SelectedIndex fires comboBoxPrintTemplate_SelectedIndexChanged, which
        /// writes the name back to the profile.
        /// </summary>
        private void populatePrintTemplateCombo(ComboBox cb, string itemToSelect)
        {
            // The catalog comes back tab-separated. Only non-blank entries are added to the combo,
            // and n is the combo index that the next one takes.
            string[] templates = _sis.NolCatalog("APrintTemplate", Convert.ToInt32(false)).Split('\t');
            cb.Items.Clear();
            int selected = -1;
            int n = 0;
            foreach (string template in templates)
            {
                if (!string.IsNullOrWhiteSpace(template))
                {
                    cb.Items.Add(template);
                }
                // The match is tested after the add, so n still holds the index the template was
                // added at. For example, with entries "A", "", "B" and itemToSelect "B": A takes
                // index 0 and n becomes 1, the blank is skipped and n stays 1, then B is added at
                // 1 and selected becomes 1. With duplicates, the last match wins.
                if (template == itemToSelect)
                {
                    selected = n;
                }
                n = cb.Items.Count;
            }

            // With no match nothing is selected, and OK will then warn that no print template was
            // selected.
            if (selected != -1)
            {
                cb.SelectedIndex = selected;
            }
        }
        /// <summary>
        /// Lists each overlay for which the Exists expression evaluates to -1, keeping its index,
        /// name and current status so makePlots can restore the status afterwards.
        /// </summary>
        private void populateRouteOverlaysList()
        {
            int maxOverlays = _sis.GetInt(4, 0, "_nOverlay&");
            for (int i = 0; i < maxOverlays; i++)
            {
                try
                {
                    // An overlay that raises an error while being read is skipped silently, and
                    // the loop carries on with the next index.
                    if (_sis.EvaluateInt(5, i, "Exists('RoutesToSchoolOverlay&')") == -1)
                    {
                        ClassOverlay overlay = new ClassOverlay(i, _sis.GetStr(5, i, "_name$"));
                        overlay.Status = _sis.GetInt(5, i, "_status&");
                        checkedListBoxRouteOverlays.Items.Add(overlay);
                        // At load only the overlay at the last index is pre-ticked, and only if it
                        // qualifies. The other qualifying overlays are ticked only while "check
                        // all" is set.
                        if (checkBoxCheckAll.Checked || i == maxOverlays - 1)
                        {
                            checkedListBoxRouteOverlays.SetItemCheckState(checkedListBoxRouteOverlays.Items.Count - 1, CheckState.Checked);
                        }
                    }
                }
                catch
                {
                }
            }
            // SetItemCheckState does not raise SelectedIndexChanged, so the OK button state is set
            // here explicitly after the list is filled.
            enableOkButton();
        }
        /// <summary>
        /// Runs in two phases. First a scratch SWD measures the template's orientation and photo
        /// size and collects the ppi: attribute names. Then each ticked overlay gets its own SWD
        /// built from the template, which is saved or exported and closed. A return part-way leaves
        /// the GUID and the hidden overlay statuses in place.
        /// </summary>
        private void makePlots()
        {
            double margin = 0d;
            // The config value is in centimetres and is divided by 100 to get paper metres, for
            // example 1 cm becomes 0.01. If it does not parse, TryParse leaves margin at 0 and no
            // margin is added.
            if (double.TryParse(Global.getConfigNodeValue(_configFile, "config/map/itemMarginCm"), out margin))
            {
                margin = margin / 100d;
            }

            List<ClassAttributePair> collatedAttributes = new List<ClassAttributePair>();

            // The stamp goes on before any SwdNew, because later code can only find the source
            // window by this property.
            _guid = Guid.NewGuid().ToString();
            _sis.SetStr(4, 0, "BPguid$", _guid);

            // This scratch SWD exists only to measure the template; it is closed further down
            // before any route is plotted.
            _sis.Compose();
            _sis.SwdNew();
            _sis.SetViewPrj("Paper");
            _sis.PlacePrintTemplate(comboBoxPrintTemplate.SelectedItem.ToString(), 0d, 1d);

            int datasetNo = _sis.GetInt(5, 0, "_nDataset&");
            string templateDatasetExtent = _sis.GetDatasetExtent(datasetNo);
            bool isPortrait = true;
            double left = 0, bottom = 0, right = 0, top = 0, z = 0;
            _sis.SplitExtent(ref left, ref bottom, ref z, ref right, ref top, ref z, templateDatasetExtent);
            // The template counts as portrait unless its extent is wider than it is tall, so a
            // square template is treated as portrait. pdfSizeAndResolution adds "*" to the page
            // size for landscape.
            if ((right - left) > (top - bottom))
            {
                isPortrait = false;
            }

            Global.OpenPhotoItem(_sis);
            Global.GetPhotoWorldExtent(_sis);
            double templatePaperWidth = _sis.GetFlt(0, 0, "_sx#");      //real world X width of photo item in template (in paper metres)
            double templatePaperHeight = _sis.GetFlt(0, 0, "_sy#");     //real world Y height of photo item in template (in paper metres)

            _sis.CreatePropertyFilter("BookPlotter.ppiProperties", "lower(left(Prompt$,4))='ppi:'");
            // Collects the property names behind "ppi:" prompts; the filter compares only the
            // first four characters, lower-cased.
            int n = _sis.Scan("ppiItems", "H", "BookPlotter.ppiProperties", "");
            if (n > 0)
            {
                for (int i = 0; i < n; i++)
                {
                    _sis.OpenList("ppiItems", i);
                    string prompt = _sis.GetStr(0, 0, "Prompt$");
                    if (prompt.Length > 4)
                    {
                        // The name is the prompt with its first four characters removed, so
                        // "ppi:School" gives "School". A prompt of exactly "ppi:" is skipped, and
                        // repeated names are added once per item.
                        string name = prompt.Substring(4, prompt.Length - 4);
                        collatedAttributes.Add(new ClassAttributePair(name));
                    }
                }
                _sis.EmptyList("ppiItems");
            }

            // After the scratch SWD is closed the handle is disposed and a new takeover is
            // obtained. The GUID check below then reactivates the source window.
            _sis.SwdClose(0);
            _sis.Dispose();
            _sis = null;
            _sis = _loader.SIS.TakeoverMapEditor();

            if (ensureCorrectSwdCurrent())
            {
                // Every listed overlay is hidden first, so that each plot shows only the single
                // overlay switched on below.
                foreach (ClassOverlay overlay in checkedListBoxRouteOverlays.Items)
                {
                    _sis.SetInt(5, overlay.OverlayNo, "_status&", 0);   //hide all overlays
                }
                foreach (ClassOverlay overlay in checkedListBoxRouteOverlays.CheckedItems)
                {
                    int i = overlay.OverlayNo;
                    // Overlays with no items get no plot, but the close, reacquire and re-hide
                    // steps after this block still run for them.
                    if (_sis.ScanOverlay("overlay", i, "", "") > 0)
                    {                   
                        _sis.OpenList("overlay", 0);
                        _sis.EmptyList("overlay");
                        double routeLeft = 0, routeBottom = 0, routeRight = 0, routeTop = 0, routeZ = 0;
                        // The route extent is split into its corners. Its centre becomes the photo
                        // centre, and its width and height drive the photo scale.
                        _sis.SplitExtent(ref routeLeft, ref routeBottom, ref routeZ, ref routeRight, ref routeTop, ref routeZ, _sis.GetExtent());

                        //collate attribute values
                        foreach (ClassAttributePair pair in collatedAttributes)
                        {
                            // Each ppi: name is evaluated as an expression against the open item,
                            // and the value is later written into the matching ppi: text in the
                            // new SWD.
                            pair.Value = Global.sisEvaluate(_sis, 0, 0, pair.Name);
                        }

                        _sis.SetInt(5, i, "_status&", 2);   //show this plot route overlay
                        _sis.Compose();
                        _sis.SwdNew();
                        _sis.SetViewPrj("Paper");
                        _sis.PlacePrintTemplate(comboBoxPrintTemplate.SelectedItem.ToString(), 0d, 1d);

                        //Move the extent of the photo item so that it shows the route overlay
                        Global.OpenPhotoItem(_sis);
                        // The photo is centred on the middle of the route extent, for example x
                        // from 1000 to 5000 gives a centre of 3000.
                        Global.SetRealPhotoCentre(_sis, (routeLeft + routeRight) / 2d, (routeBottom + routeTop) / 2d);
                        _sis.UpdateItem();

                        //Set scale of photo item so that the showing the route overlay extent at the correct proportions
                        double photoScale = getRequiredPhotoScale((routeRight - routeLeft), (routeTop - routeBottom), templatePaperWidth, templatePaperHeight);
                        // The scale grows by two margins relative to the template photo width,
                        // since the factor reduces to 1 + 2·margin/width. With a margin of 0.01 m,
                        // a width of 0.2 m and a scale of 20000, the factor is 1.1 and the scale
                        // becomes 22000. The width is used even when the height set the scale.
                        if (margin > 0)
                        {
                            double marginMetres = margin * 2 * photoScale;
                            photoScale = photoScale * (1 + (marginMetres / (templatePaperWidth * photoScale)));
                        }
                        _sis.SetFlt(0, 0, "_photoscale#", photoScale);

                        //Update PPI attributes
                        foreach (ClassAttributePair pair in collatedAttributes)
                        {
                            string propertyName = "ppi:" + pair.Name;
                            // The list is rescanned for every attribute, and only the first item
                            // whose prompt equals "ppi:" plus the name exactly is updated.
                            n = _sis.Scan("ppiItems", "H", "BookPlotter.ppiProperties", "");
                            for (int i1 = 0; i1 < n; i1++)
                            {
                                _sis.OpenList("ppiItems", i1);
                                if (_sis.GetStr(0, 0, "Prompt$") == propertyName)
                                {
                                    _sis.SetStr(0, 0, "_text$", pair.Value);
                                    _sis.UpdateItem();
                                    break;
                                }
                            }
                            _sis.EmptyList("ppiItems");
                        }

                        //Find text objects with the MapPrompt property we want

                        _sis.CreatePropertyFilter("MapPrompt", "Prompt$='book:Map Title' Or Prompt$='Title' Or Prompt$='A Print Title'");
                        // The title items are text items whose prompt is one of the three title
                        // prompts. They get the overlay name, or the text box value when the
                        // custom title is chosen.
                        _sis.CombineFilter("TextMapPrompt", "BookPlotter.TextFilter", "MapPrompt", 1);
                        int nT = _sis.ScanOverlay("TitleItems", 0, "TextMapPrompt", "");
                        if (nT > 0)
                        {
                            string title = overlay.Name;
                            if (radioButtonTitle.Checked)
                            {
                                title = textBoxTitle.Text;
                            }
                            for (int i2 = 0; i2 < nT; i2++)
                            {
                                _sis.OpenList("TitleItems", i2);
                                _sis.SetStr(0, 0, "_text$", title);
                                _sis.UpdateItem();
                            }
                            _sis.EmptyList("TitleItems");
                        }

                        //Check for secondary annotation in text items
                        checkForSecondaryAnnotation(_sis);

                        //Save SWD
                        if (checkBoxSWD.Checked)
                        {
                            // Characters that cannot appear in a file name (\ / : * ? < > | ") are
                            // replaced by "-", so "Route A/B" is saved as "Route A-B.swd" in the
                            // chosen folder.
                            _sis.SwdSaveAs(String.Format(@"{0}\{1}.swd", textBoxFolderSWD.Text, Regex.Replace(overlay.Name, @"[\\\/\:\*\?\<\>\|""]", "-")));
                        }

                        //Export PDF
                        if (checkBoxPDF.Checked)
                        {
                            // The same cleaned overlay name serves as the PDF file name and its
                            // Title option.
                            string pdfFile = String.Format(@"{0}\{1}.pdf", textBoxFolderPDF.Text, Regex.Replace(overlay.Name, @"[\\\/\:\*\?\<\>\|""]", "-"));
                            StringBuilder pdfOptions = new StringBuilder();
                            pdfOptions.AppendFormat("Title=\"{0}\"", Regex.Replace(overlay.Name, @"[\\\/\:\*\?\<\>\|""]", "-"));
                            pdfOptions.Append(",Author=\"Example Mapping Routes To School\"");
                            try
                            {
                                // A failed export is shown and plotting carries on with the next
                                // overlay.
                                _sis.ExportPdf(pdfFile, pdfSizeAndResolution(comboBoxPrintTemplate.Text, isPortrait, comboBoxPdfDpi.Text), pdfOptions.ToString());
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(new Form { TopMost = true }, ex.Message, Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                    }
                    // The close and reacquire happen after every ticked overlay, whether or not a
                    // plot was built for it.
                    _sis.SwdClose(0);
                    _sis.Dispose();
                    _sis = null;
                    _sis = _loader.SIS.TakeoverMapEditor();
                    if (!ensureCorrectSwdCurrent())
                    {
                        MessageBox.Show(new Form { TopMost = true }, wrongSwdMessage(), Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Nothing more is plotted or changed, as the current window is not the
                        // stamped one.
                        return;
                    }
                    // The overlay index is re-hidden on the newly reacquired and verified window,
                    // ready for the next plot.
                    _sis.SetInt(5, i, "_status&", 0);   //hide this route overlay again before the next plot
                }
                //restore the overlay statuses and remove the guid property
                foreach (ClassOverlay overlay in checkedListBoxRouteOverlays.Items)
                {
                    // Puts back the status each overlay had when the list was filled, including
                    // the ones that were never plotted.
                    _sis.SetInt(5, overlay.OverlayNo, "_status&", overlay.Status);
                }
                Global.sisRemoveProperty(_sis, 4, 0, "BPguid$");
            }
            else
            {
                MessageBox.Show(new Form { TopMost = true }, wrongSwdMessage(), Global.MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns the ground distance per paper unit that fits the whole route inside the photo
        /// item. If the template is relatively wider than the route, the height governs; otherwise
        /// the width does. Example: a template of 0.2 by 0.25 (ratio 0.8) and a route of 4000 by
        /// 3000 (ratio 1.33) gives the width branch, 4000/0.2 = 20000. The route height then needs
        /// 3000/20000 = 0.15, which fits in 0.25.
        /// </summary>
        private double getRequiredPhotoScale(double plotXsize, double plotYsize, double templateXsize, double templateYsize)
        {
            double scale = 0;

            double templateRatio = templateXsize / templateYsize;
            double plotRatio = plotXsize / plotYsize;
            if (templateRatio > plotRatio)
            {
                scale = plotYsize / templateYsize;
            }
            else
            {
                scale = plotXsize / templateXsize;
            }
            return scale;
        }

        private string wrongSwdMessage()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Book Plotter has been unable to restore as current the SWD selected for plotting\n\n");
            sb.Append("Please cancel the wizard and close all SWDs other than the one you wish to plot");
            return sb.ToString();
        }

        /// <summary>
        /// Returns true once the window carrying the stamped GUID is active. strGuid, when
        /// non-blank, replaces _guid as the value looked for.
        /// </summary>
        private bool ensureCorrectSwdCurrent(string strGuid = "")
        {
            string guid = _guid;
            if (!string.IsNullOrWhiteSpace(strGuid))
            {
                guid = strGuid;
            }
            bool isCorrectActive = false;
            try
            {
                if (Global.sisGetStr(_sis, 4, 0, "BPguid$") == guid)
                {
                    isCorrectActive = true;
                }
                else
                {
                    // Windows are activated one by one in index order until the stamp is found. On
                    // failure the last window tried stays active, and any exception returns false.
                    for (int i = 0; i < _sis.GetNumWnd(); i++)
                    {
                        _sis.ActivateWnd(i);
                        if (Global.sisGetStr(_sis, 4, 0, "BPguid$") == guid)
                        {
                            isCorrectActive = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return isCorrectActive;
        }

        /// <summary>
        /// Replaces the first "^(" tag in each text item of the current SWD with the value of the
        /// expression after the tag's first dot, evaluated against the photo item. A text with a
        /// failure in this process is left unchanged.
        /// </summary>
        private void checkForSecondaryAnnotation(MapManager sis)
        {
            // Matches "^(", one or more digits, a dot, some text and a closing ")", for example
            // "^(12._scale#)".
            const string pattern = @"\^\((?<ItemId>\d+)\..+\)";
            Regex itemIdRegex = new Regex(pattern, RegexOptions.IgnoreCase);

            int TextItemsFound = sis.ScanOverlay("textItems", 0, "BookPlotter.TextFilter", "");
            if (TextItemsFound > 0)
            {
                sis.CreateClassTreeFilter("BookPlotter.fphoto", "-Item +Photo");
                // The photo item is scanned once here and reopened for each tag just before its
                // expression is evaluated.
                sis.ScanOverlay("photoItem", 0, "BookPlotter.fphoto", "");

                for (int n = 0; n < TextItemsFound; n++)
                {
                    sis.OpenList("textItems", n);
                    try
                    {
                        string text = sis.GetStr(0, 0, "_text$");
                        if (itemIdRegex.IsMatch(text))
                        {
                            int start = text.IndexOf("^(");
                            int end = start + 1;
                            int open = 1;
                            int closed = 0;
                            bool passedDelimit = false;
                            int delimit = 0;

                            // Walks forward from the "(" of the tag, counting nested brackets and
                            // noting the first dot. For "A ^(3.Scale(1)) B", start is 2, delimit
                            // is 5 and end stops at 14, where the second ")" balances the open
                            // count.
                            while (open != closed)
                            {
                                if (end == text.Length)
                                {
                                    //some form of syntax error such as too many fill-ins - fall out of the while-loop
                                    break;
                                }
                                end++;
                                if (text.Substring(end, 1) == ")")
                                {
                                    closed++;
                                }
                                else if (text.Substring(end, 1) == "(")
                                {
                                    open++;
                                }
                                else if (text.Substring(end, 1) == "." && !passedDelimit)
                                {
                                    delimit = end;
                                    passedDelimit = true;
                                }
                            }

                            // If the brackets never balance, the text is left as it is.
                            if (open == closed)
                            {
                                int itemId = Convert.ToInt32(itemIdRegex.Match(text).Groups["ItemId"].Value);
                                sis.OpenList("photoItem", 0);
                                // In the example the expression is Substring(6, 14 - 5 - 1), which
                                // is "Scale(1)".
                                string newText = (string)sis.Evaluate(0, 0, text.Substring(delimit + 1, end - delimit - 1));
                                // The whole tag from start to end, here "^(3.Scale(1))", is
                                // replaced by the result. String.Replace swaps every identical
                                // copy of the tag in the text.
                                string tagEvaluatedText = text.Replace(text.Substring(start, end - start + 1), newText);
                                sis.OpenList("textItems", n);
                                sis.SetStr(0, 0, "_text$", tagEvaluatedText);
                                sis.UpdateItem();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                sis.EmptyList("photoItem");
                sis.EmptyList("textItems");
            }
        }

        /// <summary>
        /// Ticks or clears every listed overlay to match the checkbox.
        /// </summary>
        private void checkBoxCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBoxRouteOverlays.Items.Count; i++)
            {
                checkedListBoxRouteOverlays.SetItemChecked(i, checkBoxCheckAll.Checked);
            }
        }

        /// <summary>
        /// Enables the SWD folder controls and saves the choice as "Yes" or "No" in the profile.
        /// </summary>
        private void checkBoxSWD_CheckedChanged(object sender, EventArgs e)
        {
            textBoxFolderSWD.Enabled = checkBoxSWD.Checked;
            buttonBrowseSwdFolder.Enabled = checkBoxSWD.Checked;
            string doSwd = "No";
            if (checkBoxSWD.Checked)
            {
                doSwd = "Yes";
            }
            _sis.SetProfileStr("RoutesToSchool::SWD::Save$", doSwd);
        }

        private void checkBoxPDF_CheckedChanged(object sender, EventArgs e)
        {
            textBoxFolderPDF.Enabled = checkBoxPDF.Checked;
            buttonBrowsePDFFolder.Enabled = checkBoxPDF.Checked;
            comboBoxPdfDpi.Enabled = checkBoxPDF.Checked;
            string doPdf = "No";
            if (checkBoxPDF.Checked)
            {
                doPdf = "Yes";
            }
            _sis.SetProfileStr("RoutesToSchool::PDF::Save$", doPdf);
        }

        /// <summary>
        /// Only a folder confirmed in the dialog is stored, both in the text box and in the
        /// profile, so cancelling leaves the current value unchanged.
        /// </summary>
        private void buttonBrowseSwdFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog FBD = new FolderBrowserDialog();
            FBD.Description = "Select the folder where SWD files are to be written";
            FBD.ShowNewFolderButton = true;
            if (!string.IsNullOrWhiteSpace(textBoxFolderSWD.Text))
            {
                // The starting path is the parent of the saved folder.
                FBD.SelectedPath = Path.GetDirectoryName(textBoxFolderSWD.Text);
            }
            if (FBD.ShowDialog() == DialogResult.OK)
            {
                textBoxFolderSWD.Text = FBD.SelectedPath;
                _sis.SetProfileStr("RoutesToSchool::SWD::Folder$", FBD.SelectedPath);
            }
        }

        private void buttonBrowsePDFFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog FBD = new FolderBrowserDialog();
            FBD.Description = "Select the folder where PDF files are to be written";
            FBD.ShowNewFolderButton = true;
            if (!string.IsNullOrWhiteSpace(textBoxFolderPDF.Text))
            {
                FBD.SelectedPath = Path.GetDirectoryName(textBoxFolderPDF.Text);
            }
            if (FBD.ShowDialog() == DialogResult.OK)
            {
                textBoxFolderPDF.Text = FBD.SelectedPath;
                _sis.SetProfileStr("RoutesToSchool::PDF::Folder$", FBD.SelectedPath);
            }
        }

        /// <summary>
        /// Saves the chosen DPI text to the profile; clearing the selection saves nothing.
        /// </summary>
        private void comboBoxPdfDpi_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxPdfDpi.SelectedIndex != -1)
            {
                _sis.SetProfileStr("RoutesToSchool::PDF::DPI$", comboBoxPdfDpi.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Selects the combo entry whose text equals dpi. A saved value that is not in the list
        /// leaves no DPI selected, and OK then warns if PDF output is on.
        /// </summary>
        private void selectDpi(string dpi)
        {
            int selected = -1;
            for (int i = 0; i < comboBoxPdfDpi.Items.Count; i++)
            {
                if (comboBoxPdfDpi.Items[i].ToString() == dpi)
                {
                    selected = i;
                    break;
                }
            }

            if (selected != -1)
            {
                comboBoxPdfDpi.SelectedIndex = selected;
            }
        }

        private string pdfSizeAndResolution(string templateName, bool Portrait, string dpi)
        {
            StringBuilder sb = new StringBuilder();
            // Sizes are tried in the order A4, A3, A5, A2, A1, A0, so a name containing more than
            // one takes the first in that order. The comparison is case-sensitive, and a name with
            // none of them falls back to A4.
            if (templateName.IndexOf("A4") != -1)
            {
                sb.Append("A4");
            }
            else if (templateName.IndexOf("A3") != -1)
            {
                sb.Append("A3");
            }
            else if (templateName.IndexOf("A5") != -1)
            {
                sb.Append("A5");
            }
            else if (templateName.IndexOf("A2") != -1)
            {
                sb.Append("A2");
            }
            else if (templateName.IndexOf("A1") != -1)
            {
                sb.Append("A1");
            }
            else if (templateName.IndexOf("A0") != -1)
            {
                sb.Append("A0");
            }
            else
            {
                sb.Append("A4");
            }
            if (!Portrait)
            {
                sb.Append("*");
            }

            sb.AppendFormat("@{0}", dpi);
            return sb.ToString();
        }

        /// <summary>
        /// Both radio handlers fire on each switch, but only the newly checked one writes the title
        /// mode and sets whether the title box can be edited.
        /// </summary>
        private void radioButtonTitleOverlayName_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonTitleOverlayName.Checked)
            {
                _sis.SetProfileStr("RoutesToSchool::TitleMode$", "Overlay");
                textBoxTitle.Enabled = false;
            }
        }

        private void radioButtonTitle_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonTitle.Checked)
            {
                _sis.SetProfileStr("RoutesToSchool::TitleMode$", "UserInput");
                textBoxTitle.Enabled = true;
            }
        }

        /// <summary>
        /// With no selection the default template name is written instead, so the profile is never
        /// left holding a blank name.
        /// </summary>
        private void comboBoxPrintTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxPrintTemplate.SelectedIndex == -1)
            {
                _sis.SetProfileStr("RoutesToSchool::PrintTemplate$", "RoutesToSchool.A4 Portrait");
            }
            else
            {
                _sis.SetProfileStr("RoutesToSchool::PrintTemplate$", comboBoxPrintTemplate.SelectedItem.ToString());
            }
        }

        private void checkedListBoxRouteOverlays_SelectedIndexChanged(object sender, EventArgs e)
        {
            enableOkButton();
        }

        /// <summary>
        /// OK is enabled only while at least one overlay is ticked. The list's SelectedIndexChanged
        /// and populateRouteOverlaysList are the only places that update it.
        /// </summary>
        private void enableOkButton()
        {
            buttonOK.Enabled = (checkedListBoxRouteOverlays.CheckedItems.Count > 0);
        }

    }
}
