using System;
using System.IO;

namespace RenroLor.Common
{
    /// <summary>
    /// 업데이트 모듈
    /// </summary>
    public class KDUpdateChecker
    {
        private string updateServerURL;     // 업데이트 서버의 URL
        private string versionInfoFile;     // 버전정보 파일의 URL

        private string updateListFile;      // 업데이트 파일 목록 파일의 URL

        private Version newVersion;         // 신규 버전
        private System.Net.WebClient webClient;

        public KDUpdateChecker()
        {
            webClient = new System.Net.WebClient();
        }

        /// <summary>
        /// 업데이트 서버 URL
        /// </summary>
        public string UPDATE_SERVER_URL
        {
            get { return updateServerURL; }
            set { updateServerURL = value; }
        }

        /// <summary>
        /// 버전파일 Url
        /// </summary>
        public string VERSION_INFO_FILE
        {
            get { return versionInfoFile; }
            set { versionInfoFile = value; }
        }

        /// <summary>
        /// 업데이트 파일 Url
        /// </summary>
        public string UPDATE_LIST_FILE
        {
            get { return updateListFile; }
            set { updateListFile = value; }
        }

        /// <summary>
        /// 업데이트 정보가 명시된 환경설정 파일을 읽어들인다.
        /// </summary>
        /// <param name="updateInfoLocalFileName">업데이트 정보 파일명</param>
        public bool ReadConfigFile(string updateInfoLocalFileName)
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(updateInfoLocalFileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);

                // The file must hold at least three lines in this fixed order: server URL, version
                // file path, update list path. A short file makes ReadLine return null, Trim
                // throws, and the method returns false.
                UPDATE_SERVER_URL = sr.ReadLine().Trim();
                VERSION_INFO_FILE = sr.ReadLine().Trim();
                UPDATE_LIST_FILE = sr.ReadLine().Trim();

                sr.Close();
                fs.Close();
            }
            catch
            {
                // An exception leaves any properties already assigned from earlier lines in place.
                return false;
            }
            finally
            {
                if (fs != null) fs.Close();
            }

            return true;
        }

        /// <summary>
        /// 업데이트할 버전이 있는지 검사하는 함수
        /// </summary>
        /// <param name="currentVersion">업데이트를 시작하기 전의 버전</param>
        /// <returns>newVersion(true:신규버전 있음, false:신규버전 없음)</returns>
        public bool IsNewUpdateExists(Version currentVersion)
        {
            System.IO.Stream dataStream = null;
            try
            {

                // 업데이트 서버와 버전파일이 존재하면
                if (this.UPDATE_SERVER_URL != null && this.VERSION_INFO_FILE != null)
                {
                    dataStream = webClient.OpenRead(new Uri(UPDATE_SERVER_URL + VERSION_INFO_FILE));

                    if (dataStream != null)
                    {
                        StreamReader sr = new StreamReader(dataStream);

                        newVersion = new Version(sr.ReadLine());

                        sr.Close();
                        dataStream.Close();

                        // Only a strictly greater server version counts; an equal or older one
                        // returns false, so a server rollback never triggers an update.
                        if (newVersion.CompareTo(currentVersion) > 0)
                        {
                            // 설치초기의 버전(currentVersion)과 서버에서 읽어들인 버전을 비교하여
                            // 서버에 업데이트 버전이 더 높으면...
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Network, URI and parse failures all collapse to false, so callers cannot tell
                // "up to date" from "check failed".
                return false;
            }
            finally
            {
                if (dataStream != null) dataStream.Close();
            }
        }
    }
}
