namespace RenroLor.Serial {
    /// <summary>
    /// 통신 포트를 열 수 없을 때 불린다.
    /// </summary>
    public delegate void PortNotAvailableCallback(object serialPort);

    /// <summary>
    /// STX 로 시작하는 ReceiveLength 바이트의 수신 프레임 하나마다 불린다.
    /// </summary>
    public delegate void DataReceiveCallback(object serialPort, byte[] data);

    /// <summary>
    /// 포트로 보낸 데이터마다 불린다.
    /// </summary>
    public delegate void DataSendCallback(object serialPort, byte[] data);

    /// <summary>
    /// Communicator 에 RegisterCallback 으로 등록되어 포트의 사건을 받는 쪽
    /// </summary>
    public interface ISerialObservable {
        PortNotAvailableCallback getPortNotAvailableDelegate();
        DataReceiveCallback getDataReceiveDelegate();
        DataSendCallback getDataSendDelegate();
    }
}
