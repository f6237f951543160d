using log4net;

namespace RenroLor.Building.BriteVo.common {
    /// <summary>
    /// 프로그램 공용 로거. 설정은 BriteVo.exe.config 의 log4net 항목(logs\ 에 하루 한 파일)을 따른다.
    /// </summary>
    public class Logger {
        public static readonly ILog log = LogManager.GetLogger(typeof(Logger));
    }
}
