/*
 * Deletes old log files from the logs folder under the application base directory on a timer. A
 * single shared instance is made on the first request. StartTimer creates a timer whose Elapsed
 * events run the cleanup, and StopTimer disables it and disposes it.
 */
using System;
using System.IO;
using System.Threading;
using System.Timers;
using System.Xml.Xsl;
using System.Xml.XPath;
using log4net;

using RenroLor.Building.BriteVo;

namespace RenroLor.Building.BriteVo.common {
    public class CommonTimer {
        private static CommonTimer ct = null;

        private System.Timers.Timer timer;

        private CommonTimer() {
        }

        public static CommonTimer getInstance() {
            if (ct == null) {
                ct = new CommonTimer();
            }
            return ct;
        }

        /// <summary>
        /// The interval string is parsed as milliseconds; each call creates a new timer in the
        /// field, so StopTimer reaches only the latest one.
        /// </summary>
        public void StartTimer(String interval) {
            Logger.log.Info("# 공통항목 체크 Timer Start ###");

            timer = new System.Timers.Timer();
            timer.Enabled = true;
            timer.Interval = Int32.Parse(interval);
            timer.Elapsed += new ElapsedEventHandler(CommonService);
        }

        public void StopTimer() {
            Logger.log.Info("# 공통항목 체크 Timer Stop ###");

            if (timer != null) {
                timer.Enabled = false;
                timer.Dispose();
            }
        }

		private void CommonService(object source, ElapsedEventArgs ev) {
			LogFileCheck();
		}


		private void LogFileCheck() {
			int delCount = 0;

			try {
				Logger.log.Info("# LogFile 삭제 Start");

				string LogFilePath = AppDomain.CurrentDomain.BaseDirectory + "logs\\";

				if (Directory.Exists(LogFilePath)) {
					// The retention setting is read again on each run, and the cutoff is compared
					// as an integer with each file's date digits.
					string del_std_day = DateFormat.Day(Int32.Parse(Config.getInstance().GetText("server", "info", "logfile_retention")));

					string[] files = Directory.GetFiles(LogFilePath);

					foreach (string name in files) {
						string[] file_name = Path.GetFileName(name).Split('-');
						// Only names with exactly three dashes are checked; parts one to three are
						// joined into one number, and a part that is not numeric ends the whole
						// run in the outer catch.
						if (file_name.Length == 4) {
							string file_day = file_name[1] + file_name[2] + file_name[3];

							if (Int32.Parse(del_std_day) > Int32.Parse(file_day)) {
								try {
									string FileFullPath = LogFilePath + Path.GetFileName(name);

									File.Delete(FileFullPath);
									delCount++;
								} catch (Exception ex) {
									// A file that cannot be deleted is logged, and the loop moves
									// on to the next file.
									Logger.log.Error("* LogFile 삭제 실패[" + Path.GetFileName(name) + "] : " + ex.GetBaseException());
								}
							}
						}
					}
				}
			} catch (Exception ex) {
				Logger.log.Error("* LogFile 삭제 중 오류가 발생했습니다. : " + ex.GetBaseException());
			} finally {
				Logger.log.Info("# LogFile 삭제 [" + delCount + "]");
				Logger.log.Info("# LogFile 삭제 Stop");
			}
		}
	}
}
