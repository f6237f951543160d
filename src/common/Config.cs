using System;
using System.IO;
using System.Xml;

namespace RenroLor.Building.BriteVo.common {
    /// <summary>
    /// 프로그램 옆의 설정 파일(config.xml)을 읽는다. GetText("server", "info", "common_interval") 은
    /// config/server/info/common_interval 항목의 값을 돌려준다.
    /// </summary>
    public class Config {
        public const string CONFIG_FILE = "config.xml";

        private static Config config = null;

        private XmlDocument document = null;

        private Config() {
        }

        public static Config getInstance() {
            if (config == null) {
                config = new Config();
            }
            return config;
        }

        /// <summary>
        /// 설정 파일을 읽는다. 파일이 없거나 잘못되면 예외가 난다.
        /// </summary>
        public void Initialize() {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE));
            document = doc;
        }

        public string GetText(string section, string group, string name) {
            if (document == null) {
                Initialize();
            }
            XmlNode node = document.SelectSingleNode("/config/" + section + "/" + group + "/" + name);
            return node == null ? null : node.InnerText.Trim();
        }
    }
}
