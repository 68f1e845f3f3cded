/*
 * A COM-visible add-in class that the host calls by method name. On connect it configures logging.
 * It supplies one top-level menu holding a control panel item and an about item, and enables only
 * those. On click it opens the matching modal dialog. The control panel receives the repository
 * and the GUID of the package selected in the tree, or null when the repository cannot be read.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EA;
using RepoDoc;

namespace RepoDocAddIn
{
    [ComVisible(true)]
    [Guid("09007B0B-B0CE-3191-9A84-3FDD0A20F958")]
    public class AddIn
    {
        /// <summary>
        /// This text is returned as the root item and then matched against menuName to return its
        /// children, so both uses must stay identical.
        /// </summary>
        private const string MenuItem_TopLevel = "-&RepoDoc";
        private const string MenuItem_ControlPanel = "&Control Panel";
        private const string MenuItem_About = "&About";

        public String EA_Connect(Repository repository)
        {
            ApplicationSettings.ConfigureLogger();
            return "";
        }

        public void EA_Disconnect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public Object EA_GetMenuItems(Repository repository, String menuLocation, String menuName)
        {
            // An empty menuName asks for the root item, which is a single string. The top-level
            // name returns its children, with "-" between them as a separator. Any other name gets
            // an empty string.
            switch (menuName)
            {
                case "":
                    return MenuItem_TopLevel;
                case MenuItem_TopLevel:
                    return new String[] { MenuItem_ControlPanel, "-", MenuItem_About };
            }

            return "";
        }

        private bool IsConnected(Repository repository)
        {
            try
            {
                // Reading Models is used only as a probe, and any exception it throws counts as
                // not connected.
                var _ = repository.Models;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void EA_GetMenuState(Repository repository, String menuLocation, String menuName, String itemName, ref bool isEnabled, ref bool isChecked)
        {
            // Only the three add-in items are enabled, and no item is ever shown checked.
            if (itemName == MenuItem_TopLevel
                || itemName == MenuItem_About
                || itemName == MenuItem_ControlPanel)
            {
                isEnabled = true;
            }
            else
            {
                isEnabled = false;
            }

            isChecked = false;
        }

        public void EA_MenuClick(Repository repository, String menuLocation, String menuName, String itemName)
        {
            switch (itemName)
            {
                case MenuItem_ControlPanel:
                    try
                    {
                        string packageGuid = null;
                        if (IsConnected(repository))
                        {
                            packageGuid = repository.GetTreeSelectedPackage().PackageGUID;
                        }

                        // The using block disposes the form after ShowDialog returns, once the
                        // user closes it.
                        using (FormMain formMain = new FormMain(repository, packageGuid))
                        {
                            formMain.ShowInTaskbar = false;
                            formMain.ShowDialog();
                        }
                    }
                    catch (Exception exception)
                    {
                        // Only the exception message is shown, and the exception is not passed
                        // back to the host.
                        MessageBox.Show(exception.Message, "Unexpected exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    break;
                case MenuItem_About:
                    try
                    {
                        using (FormAbout formAbout = new FormAbout())
                        {
                            formAbout.ShowDialog();
                        }
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message, "Unexpected exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    break;
            }
        }
    }
}
