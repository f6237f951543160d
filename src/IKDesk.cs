using System;

namespace RenroLor.Building.BriteVo {
    /// <summary>
    /// 그룹/각방 제어패널이 제어 명령을 컨버터로 보내는 통로(BriteVoForm 이 구현한다).
    /// </summary>
    public interface IKDesk {
        /// <summary>
        /// 한 컨버터 포트로 제어 명령을 보낸다.
        /// </summary>
        void SendControl(Object serialPort, byte groupNo, byte roomNo, byte controlType, byte controlValue, byte roomTempSet);

        /// <summary>
        /// 연결된 모든 컨버터 포트로 제어 명령을 보낸다.
        /// </summary>
        void SendControlToAllPort(byte groupNo, byte roomNo, byte controlType, byte controlValue, byte roomTempSet);
    }

    /// <summary>
    /// 다른 스레드에서 Invoke 로 Controls.Add 를 부를 때 쓰는 대리자
    /// </summary>
    public delegate void AddControlDelegate(System.Windows.Forms.Control control);

    /// <summary>
    /// 다른 스레드에서 Invoke 로 Controls.Remove 를 부를 때 쓰는 대리자
    /// </summary>
    public delegate void DeleteControlDelegate(System.Windows.Forms.Control control);
}
