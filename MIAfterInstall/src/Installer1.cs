/*
 * Runs as an installer custom action. During install it reads a four-character version subkey name
 * from a registry key under HKLM and chooses a versioned source subfolder of the folder given in
 * the "arg1" parameter. It then copies that version's interop DLL to a fixed file name in the same
 * folder. Uninstall deletes that file. A failure in Install is rethrown with the name of the last
 * step reached, which fails the install.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;
using Microsoft.Win32;

namespace MIAfterInstall
{
    [RunInstaller(true)] public class Installer1: System.Configuration.Install.Installer
    {

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the chosen version subkey name and stays empty if no subkey name is four
        /// characters long.
        /// </summary>
        private string miVer = "";

        #region Constructors

        public Installer1(): base()
            {
            this.InitializeComponent();
            }

        #endregion

        #region Installers

        public override void Install(IDictionary stateSaver)
            {
            // Updated before each stage so the catch at the end can say where Install stopped.
            string step = "";
            try
                {
                step = "Base";
                base.Install(stateSaver);

                step = "Read registry";
                RegistryKey localMachine = Registry.LocalMachine;
                if (localMachine != null)
                    {
                    RegistryKey professionalKey = localMachine.OpenSubKey("SOFTWARE\\MapInfo\\MapInfo\\Professional", false);
                    if (professionalKey != null)
                        {
                        int miverInt = 0;
                        // Each name that is four characters after trimming replaces miVer. The
                        // loop stops once miVer parses as an integer above 1000. For subkeys
                        // "1100" and "1200" it stops at "1100". If no name parses, the last
                        // four-character name is kept.
                        string[] allKeys = professionalKey.GetSubKeyNames();
                        for (int i = 0; i < allKeys.Length; i++)
                            {
                            if (allKeys[i].Trim().Length == 4) miVer = allKeys[i];
                            if (int.TryParse(miVer, out miverInt) && miverInt > 1000) break;
                            }

                        professionalKey.Close();
                        }
                    else
                        {
                        // Thrown inside the try, so the catch prefixes it with the step text like
                        // any other error.
                        throw new System.Exception("Kan ikke finde MapInfo version via registry.");
                        }
                    localMachine.Close();
                    }
                else
                    {
                    throw new System.Exception("Kan ikke finde MapInfo version via registry.");
                    }

                step = "Read params";
                string Path1 = Context.Parameters["arg1"];
                string Path2 = "";                       //selv om vi læser argumentet gøres det ikke færdigt DA.
                try { Path2 = Context.Parameters["exe"]; } catch { }

                step = "Start copy ";
                string PathFileName = Path1 + "\\INTEROP.MapInfo.dll";
                step = "Start copy " + miVer;
                // The first four versions must match exactly. The 120 and 125 prefixes keep the
                // full name in the source file, so "1200" copies mi12\interop.mapinfo.1200. Any
                // name starting with "15" copies the fixed 1500 file from mi15. An empty miVer
                // reaches the final throw.
                if (miVer == "1000")
                    {
                    FileCopy(Path1 + @"\mi10\interop.mapinfo." + miVer, PathFileName);
                    }
                else if (miVer == "1050")
                    {
                    FileCopy(Path1 + @"\mi105\interop.mapinfo." + miVer, PathFileName);
                    }
                else if (miVer == "1100")
                    {
                    FileCopy(Path1 + @"\mi11\interop.mapinfo." + miVer, PathFileName);
                    }
                else if (miVer == "1150")
                    {
                    FileCopy(Path1 + @"\mi115\interop.mapinfo." + miVer, PathFileName);
                    }
                else if (miVer.IndexOf("120") == 0)
                    {
                    FileCopy(Path1 + @"\mi12\interop.mapinfo." + miVer, PathFileName);
                    }
                else if (miVer.IndexOf("125") == 0)
                    {
                    FileCopy(Path1 + @"\mi125\interop.mapinfo." + miVer, PathFileName);
                    }
                else if (miVer.IndexOf("15") == 0)
                    {
                    FileCopy(Path1 + @"\mi15\interop.mapinfo.1500", PathFileName);
                    }
                else
                    {
                    throw new System.Exception("Ikke understøttet MapInfo version: " + miVer);
                    }
                step = "End";
                }
            catch (System.Exception e)
                {
                // For example, a missing source file for "1100" gives "Fejl i AfterInstall Start
                // copy 1100" followed by the copy error's message.
                throw new System.Exception("Fejl i AfterInstall " + step + " " + e.Message);
                }
            }

        private void FileCopy(string fileNameFrom, string fileNameTo)
            {
            // A missing source file or a copy error throws, so Install fails and names the step.
            // An existing target is overwritten.
            File.Copy(fileNameFrom, fileNameTo, true);
            }

        /// <summary>
        /// The base uninstall runs first. The file path is built from the "arg1" parameter passed
        /// at uninstall time. Any delete error is swallowed so that uninstall still completes.
        /// </summary>
        public override void Uninstall(IDictionary savedState)
            {
            base.Uninstall(savedState);
            try
                {
                File.Delete(Context.Parameters["arg1"] + "\\INTEROP.MapInfo.dll");
                }
            catch
                {
                }
            }
        /// <summary>
        /// Releases the container that InitializeComponent creates in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing)
                {
                if (components != null)
                    components.Dispose();
                }
            base.Dispose(disposing);
            }

        #endregion

        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            }



        }
    }
