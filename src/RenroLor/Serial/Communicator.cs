using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace RenroLor.Serial {
    /// <summary>
    /// 컨버터 하나와 연결된 시리얼 포트. StartListen 으로 포트를 열고 자체 스레드에서 읽으며
    /// (Mono 의 SerialPort 는 DataReceived 를 올리지 않는다), STX 로 시작하는 ReceiveLength 바이트
    /// 프레임마다 등록된 모든 ISerialObservable 에 알린다. 수신/송신 알림은 StartListen 을 부른
    /// 스레드(화면 스레드)로 보내진다: Mono 에서 다른 스레드가 화면 컨트롤을 고치면 멈출 수 있다.
    /// </summary>
    public class Communicator {
        private const int READ_TIMEOUT = 200;

        private SerialPort port = null;
        private Thread readThread = null;
        private SynchronizationContext context = null;
        private volatile bool listening = false;

        /// <summary>
        /// 등록 순서대로 알린다.
        /// </summary>
        private List<ISerialObservable> observers = new List<ISerialObservable>();
        private object writeLock = new object();

        public string PortName { get; set; }

        public int IndexOption { get; set; }

        public byte STX { get; set; }

        public int ReceiveLength { get; set; }

        public bool IsOpen {
            get {
                SerialPort serial = port;
                return serial != null && serial.IsOpen;
            }
        }

        public void RegisterCallback(ISerialObservable observer) {
            lock (observers) {
                if (!observers.Contains(observer)) {
                    observers.Add(observer);
                }
            }
        }

        public void DeregisterCallback(ISerialObservable observer) {
            lock (observers) {
                observers.Remove(observer);
            }
        }

        private ISerialObservable[] GetObservers() {
            lock (observers) {
                return observers.ToArray();
            }
        }

        /// <summary>
        /// 포트를 열고 수신 스레드를 시작한다. 열 수 없으면 모든 등록자의 PortNotAvailable 을 부른다.
        /// </summary>
        public void StartListen() {
            context = SynchronizationContext.Current;
            SerialPort serial = new SerialPort(PortName);
            serial.ReadTimeout = READ_TIMEOUT;
            try {
                serial.Open();
            }
            catch (Exception) {
                foreach (ISerialObservable observer in GetObservers()) {
                    observer.getPortNotAvailableDelegate()(this);
                }
                return;
            }

            port = serial;
            listening = true;
            readThread = new Thread(ReadLoop);
            readThread.IsBackground = true;
            readThread.Start(serial);
        }

        /// <summary>
        /// STX 앞의 바이트는 버리고, 여러 번에 나뉘어 온 프레임은 이어 붙인다.
        /// </summary>
        private void ReadLoop(object state) {
            SerialPort serial = (SerialPort)state;
            byte[] buffer = new byte[256];
            byte[] frame = new byte[ReceiveLength];
            int count = 0;

            while (listening) {
                int read;
                try {
                    read = serial.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException) {
                    continue;
                }
                catch (Exception) {
                    break;
                }

                for (int i = 0; i < read && listening; i++) {
                    if (count == 0 && buffer[i] != STX) {
                        continue;
                    }
                    frame[count++] = buffer[i];
                    if (count == ReceiveLength) {
                        count = 0;
                        byte[] data = (byte[])frame.Clone();
                        Notify(delegate {
                            foreach (ISerialObservable observer in GetObservers()) {
                                observer.getDataReceiveDelegate()(this, data);
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 데이터를 포트로 쓰고 모든 등록자의 DataSend 에 알린다. 닫힌 포트면 아무것도 하지 않는다.
        /// </summary>
        public void SendData(byte[] data) {
            SerialPort serial = port;
            if (serial == null || !serial.IsOpen) {
                return;
            }

            lock (writeLock) {
                serial.Write(data, 0, data.Length);
            }

            byte[] sent = (byte[])data.Clone();
            Notify(delegate {
                foreach (ISerialObservable observer in GetObservers()) {
                    observer.getDataSendDelegate()(this, sent);
                }
            });
        }

        /// <summary>
        /// 알림을 StartListen 을 부른 스레드의 차례에 붙인다(그런 스레드가 없으면 바로 부른다).
        /// </summary>
        private void Notify(SendOrPostCallback callback) {
            if (context != null) {
                context.Post(callback, null);
            }
            else {
                callback(null);
            }
        }

        /// <summary>
        /// 수신을 멈추고 포트를 닫는다.
        /// </summary>
        public void StopListen() {
            listening = false;
            SerialPort serial = port;
            port = null;

            // 수신 스레드가 읽기 대기(READ_TIMEOUT)를 끝낼 때까지 잠시 기다린 뒤 닫는다.
            Thread thread = readThread;
            if (thread != null && thread != Thread.CurrentThread) {
                thread.Join(READ_TIMEOUT * 5);
            }
            if (serial != null) {
                serial.Close();
            }
        }
    }
}
