/*
 * Registers the add-in with Cadcorp SIS and builds its ribbon group with two buttons that open the
 * single and batch measurement forms modally. The constructor probes for a map editor and disables
 * both buttons when none can be taken over. Each click handler disposes the MapManager in its
 * arguments before showing its form. It passes this loader to the form, exposing SIS and
 * SelectedPoint.
 */
using System;
using System.Windows.Forms;
using Cadcorp.SIS.GisLink.Library;
using System.Net;

namespace RoutesToSchool
{
    [GisLinkProgram("Routes To School")]
    public class loader
    {
        private SisApplication _sisApp;
        private ClassAddressPoint _selectedPoint;

        public SisApplication SIS
        {
            get
            {
                return _sisApp;
            }

            set
            {
                _sisApp = value;
            }
        }

        /// <summary>
        /// Settable by any holder of the loader; nothing in this class reads it.
        /// </summary>
        public ClassAddressPoint SelectedPoint
        {
            get
            {
                return _selectedPoint;
            }

            set
            {
                _selectedPoint = value;
            }
        }

        public loader(SisApplication sisApp)
        {
            _sisApp = sisApp;

            // check whether a map is loaded to enable the button
            bool buttonState = true;
            // The probed editor is disposed at once. Any exception disables both buttons, and this
            // state is set only here, at construction.
            try
            {
                _sisApp.TakeoverMapEditor().Dispose();
            }
            catch
            {
                buttonState = false;
            }

            // Create the ribbon group for this application.
            SisRibbonGroup group;
            group = _sisApp.RibbonGroup;
            group.Text = "Routes to School";

            SisRibbonButton xButton = new SisRibbonButton("Single Measurement", singleMeasurement);
            xButton.Icon = Properties.Resources.AComMeasureRoute;
            xButton.AlwaysLargeImage = true;
            xButton.LargeImage = true;
            xButton.Help = "Single Measurement";
            xButton.Description = "Calculate a single route between an address and a school";
            xButton.MinSelection = 0;
            xButton.MaxSelection = -1; // no max
            xButton.Enabled = buttonState;
            group.Controls.Add(xButton);

            SisRibbonButton xButton2 = new SisRibbonButton("Batch Measurement", batchMeasurement);
            xButton2.Icon = Properties.Resources.LinkPoints;
            xButton2.AlwaysLargeImage = true;
            xButton2.LargeImage = true;
            xButton2.Help = "Batch Measurement";
            xButton2.Description = "Calculate routes between addresses in a spreadsheet and a school";
            xButton2.MinSelection = 0;
            xButton2.MaxSelection = -1; // no max
            xButton2.Enabled = buttonState;
            group.Controls.Add(xButton2);

            // The launch button that attaches a debugger is added only when the host name matches
            // one fixed name.
            if (Dns.GetHostName() == "debug-host.example") // debugger button only on one specific machine
            {
                var launchButton = new SisRibbonLaunchButton(debuggerRoutine);
                launchButton.Help = "Debugger";
                group.LaunchButton = launchButton;
            }
        }

        private void debuggerRoutine(object sender, SisClickArgs e)
        {
            System.Diagnostics.Debugger.Launch();
            e.MapManager.Dispose();
        }

        private void singleMeasurement(object sender, SisClickArgs e)
        {
            // The click's MapManager is disposed before ShowDialog blocks, so it isn't held while
            // the form is open.
            e.MapManager.Dispose();
            FormSingle formSingle = new FormSingle(this);
            formSingle.StartPosition = FormStartPosition.CenterScreen;
            formSingle.ShowDialog();
            formSingle.Dispose();
        }


        private void batchMeasurement(object sender, SisClickArgs e)
        {
            e.MapManager.Dispose();
            FormBatch formBatch = new FormBatch(this);
            formBatch.StartPosition = FormStartPosition.CenterScreen;
            formBatch.ShowDialog();
            formBatch.Dispose();
        }

    }


}
