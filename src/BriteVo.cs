/*
 * Holds the program-wide constants and the entry point, which reads the command line to choose
 * among three paths: write update script files, replace a file for the updater, or start normally.
 * A normal start sets up the update checker from the constants and the settings file beside the
 * executable. It may hand control to the updater program and exit. Otherwise it stops when another
 * process of the same name exists, and if none does it shows the main form.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Windows.Forms;

using System.Management;
using RenroLor.Common;
using System.DirectoryServices;
using System.Diagnostics;
using log4net;
using log4net.Config;
using RenroLor.Building.BriteVo.common;

namespace RenroLor.Building.BriteVo {
	/// <summary>
	/// Only the update server, file and program names are used in this document; the other
	/// constants are packet fields, count limits, UI strings and timings.
	/// </summary>
	public class BriteVoConstants {
        public const string UPDATE_SERVER_URL = "https://updates.example/support/BriteVo/";
        public const string VERSION_INFO_FILE = "britevo_new_version.asp";
        public const string UPDATE_LIST_FILE = "britevo_update_list.asp";
        /// <summary>
        /// The update checker reads this settings file from the program's startup folder.
        /// </summary>
        public const string UPDATE_SETTING_FILE = "upinfo.ini";

        public const DayOfWeek UPDATE_DAYOFWEEK = DayOfWeek.Monday;
        public const int UPDATE_HOUR = 10;
        /// <summary>
        /// The update prompt appears only when this executable is in the startup folder, and
        /// /makescript also writes its name into the update list.
        /// </summary>
        public const string UPDATE_PROGRAM = "KDUpdater.exe";

        public const int MAX_COUNT_GROUP = 127;
        public const int MAX_COUNT_ROOM = 255;
        public const int MAX_CONVERTER_CONNECTION = 8;

        public const int PACKET_LENGTH = 14;
        public const byte PACKET_STX = 170;
        public const byte PACKET_SPARE = 254;
        public const byte PACKET_ID_PC = 160;
        public const byte PACKET_ID_PC2 = 0;
        public const byte PACKET_ID_CM = 176;
        public const byte PACKET_ID_CM2 = 0;
        public const byte PACKET_ALL_GROUP = 128;

        public const byte MSG_STATUS_CM = 2;
        public const byte MSG_CONTROL_CM = 130;

        public const byte HEAT_TYPE_TEMP = 1;   // 실내온도 제어
        public const byte HEAT_TYPE_WATER = 2;  // 온수온도 제어

        public const byte CONTROL_TYPE_POWER = 1;
        public const byte CONTROL_TYPE_HEAT = 2;
        public const byte CONTROL_TYPE_LOCK = 3;

        public const byte CONTROL_POWER_OFF = 0;
        public const byte CONTROL_POWER_ON = 1;

        public const byte CONTROL_HEAT_TEMP = 1;
        public const byte CONTROL_HEAT_WATER = 2;
        public const byte CONTROL_HEAT_GOOUT = 3;

        public const byte CONTROL_UNLOCK = 0;
        public const byte CONTROL_LOCK = 1;

        public const string SUFFIX_GROUP_NAME = "그룹";
        public const string SUFFIX_ROOM_NAME = "호";

        public const string BUTTON_TEXT_HEAT = "난방";
        public const string BUTTON_TEXT_HEATSTOP = "외출";

        public const string BUTTON_TEXT_LOCK = "잠금";
        public const string BUTTON_TEXT_UNLOCK = "잠금";

        public const string POP_UPDATE_ASK = "새로운 버전의 프로그램이 있습니다. 업데이트를 하시겠습니까?   ";
        public const string POP_UPDATE_NOT_NEED = "현재 사용하시는 프로그램은 최신 버전입니다.   ";

        public const string LABEL_ROOM_GOOUT = "외출";
        public const string LABEL_ROOM_POWER_OFF = "OFF";

        public const string TAB_NAME_PREFIX = "컨버터";

        public const string ERROR_ROOM_DEFAULT = "점검";
        public const string ERROR_PORT_NOT_AVAILABLE = "통신포트를 열 수 없습니다. 포트 또는 연결을 확인하시고 다시 시도해 주세요.   ";

        /// <summary>
        /// Room setpoint bounds are 10 to 40 and hot-water bounds are 30 to 60.
        /// </summary>
        public const byte TEMP_ROOM_MAX = 40;
        public const byte TEMP_ROOM_MIN = 10;
        public const byte TEMP_WATER_MAX = 60;
        public const byte TEMP_WATER_MIN = 30;

        public const int TEMP_UPDOWN_WAIT = 300;
        public const int TIMER_INTERVAL_TEMP_CONTROL_WAIT = 2000;
        public const int TIMER_INTERVAL_RX_CHECK = 10000;
        public const int COUNT_ROOM_RX_WAIT = 12;
    }

	internal static class BriteVoMain {
        [STAThread]
		static void Main() {
            // Add the event handler to catch Unhandled Exceptions
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler((sender, e) => {
                    // If the CLR is terminating, log this exception in the event log
                    if (e.IsTerminating) {
                        // This runs only when the CLR is terminating, and the entry is written
                        // with the process name as its event source.
                        object ex = e.ExceptionObject;
                        EventLog.WriteEntry(Process.GetCurrentProcess().ProcessName, ex.ToString());
                    }
                }
                );

            // Update Checker 
            bool isIgnoreUpdate = false;
            // isIgnoreUpdate skips the update check below; isExistNewVersion becomes true only
            // when an update exists and the user accepts the prompt.
            bool isExistNewVersion = false;

            // Program Arguments
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the program path, so a switch is present only when there are two or more
            // entries.
            if (args.Length > 1) {
                // /makescript writes a version file and an update list file into the current
                // working directory, then exits without starting the UI.
                if (args[1].Equals("/makescript")) {

                    FileStream fs = null;
                    StreamWriter sw = null;

                    try {
                        // Create Version File
                        string strVersion = (Application.ProductName + "_new_version.asp").ToLower();
                        string strUpdateFile = (Application.ProductName + "_update_list.asp").ToLower();

                        // OpenOrCreate does not truncate, so any old file is deleted first to keep
                        // its leftover bytes out of the new content.
                        if (File.Exists(strVersion)) File.Delete(strVersion);
                        fs = new FileStream(strVersion, FileMode.OpenOrCreate, FileAccess.Write);
                        sw = new StreamWriter(fs);
                        // The version file holds only the product version string.
                        sw.WriteLine(Application.ProductVersion);
                        sw.Close();
                        fs.Close();

                        if (File.Exists(strUpdateFile)) File.Delete(strUpdateFile);
                        fs = new FileStream(strUpdateFile, FileMode.OpenOrCreate, FileAccess.Write);
                        sw = new StreamWriter(fs);
                        // The update list names the program executable and the updater, one per
                        // line, and the finally block closes this writer.
                        sw.WriteLine(Application.ProductName + ".exe");
                        sw.WriteLine(BriteVoConstants.UPDATE_PROGRAM);
                    } catch {
                        // 파일을 만들지 못하면 실패로 끝낸다.
                        Environment.ExitCode = 1;
                    } finally {
                        // On success this closes the streams again, which does no harm; on failure
                        // it releases whichever stream was left open.
                        if (sw != null) sw.Close();
                        if (fs != null) fs.Close();
                    }

                    // Script mode ends here, so neither the update check nor the form follows.
                    return;
                } else if (args[1].Equals("/updateUpdater")) {
                    // The third argument is the file to overwrite and the fourth is the new file;
                    // a missing argument stays null.
                    string strBackupFile = args.Length > 2 ? args[2] : null;
                    string strNewFile = args.Length > 3 ? args[3] : null;

                    try {
                        // A file is replaced only when both paths are given and both files exist;
                        // otherwise nothing changes.
                        if (args.Length > 2 && strBackupFile != null && strNewFile != null && File.Exists(strBackupFile) && File.Exists(strNewFile)) {
                            // 덮어쓰는 복사가 실패하면 백업 파일은 그대로 남는다.
                            File.Copy(strNewFile, strBackupFile, true);
                            // Deleting the new file after the copy leaves only the overwritten
                            // file.
                            File.Delete(strNewFile);
                        }
                    } catch {
                    } finally {
                        // Errors above are swallowed, so this is set whether or not the copy
                        // worked, and this run never offers an update.
                        isIgnoreUpdate = true;
                    }
                } else if (args[1].Equals("/ignoreUpdate")) {
                    isIgnoreUpdate = true;
                } else {
                    // Any other argument leaves the update check enabled.
                    isIgnoreUpdate = false;
                }
            }

            // Check Update
            KDUpdateChecker uc = new KDUpdateChecker();
            uc.UPDATE_SERVER_URL = BriteVoConstants.UPDATE_SERVER_URL;
            uc.VERSION_INFO_FILE = BriteVoConstants.VERSION_INFO_FILE;

            uc.UPDATE_LIST_FILE = BriteVoConstants.UPDATE_LIST_FILE;
            // Settings are read from the startup folder, not the working directory.
            uc.ReadConfigFile(Application.StartupPath + @"\" + BriteVoConstants.UPDATE_SETTING_FILE);

            string updatePath = Application.StartupPath + @"\" + BriteVoConstants.UPDATE_PROGRAM;
            // The user is asked only when no ignore switch was given, the updater is next to the
            // program, and the checker reports a new update for the current ProductVersion.
            if (!isIgnoreUpdate && File.Exists(updatePath) && uc.IsNewUpdateExists(new Version(Application.ProductVersion))) {
                if (MessageBox.Show(BriteVoConstants.POP_UPDATE_ASK,
                    Application.ProductName + " 업데이트 알림", MessageBoxButtons.OKCancel) == DialogResult.OK) {
                    isExistNewVersion = true;
                }
            }

            if (isExistNewVersion) {
                // The updater's arguments are the server URL, the list file name, the startup
                // folder in quotes and the product name; Main then returns without showing the
                // form.
                Process.Start(updatePath, uc.UPDATE_SERVER_URL + " " + uc.UPDATE_LIST_FILE + " \"" + Application.StartupPath + "\" " + Application.ProductName);
                return;
            }


            Process currentProcess = Process.GetCurrentProcess();
            // This process is also in the list.
            Process[] runningProcess = Process.GetProcessesByName(currentProcess.ProcessName);

            // This process is in the list and has not exited, so with more than one entry the loop
            // always reaches a running process and returns before the form is shown; exited
            // entries found earlier are only closed.
            if (runningProcess.Length > 1) {    // 자기 자신 프로세스 1개는 running으로 쳐짐
                foreach (Process process in runningProcess) {
                    if (!process.HasExited) {
                        return;
                    } else {
                        process.Close();
                    }
                }
            }

			// Visual styles and text rendering must be set before the main form is constructed.
			Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new BriteVoForm());
		}
	}
}
