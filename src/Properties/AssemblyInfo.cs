using System.Reflection;
using System.Runtime.InteropServices;

// 어셈블리의 일반 정보: Application.ProductName 과 ProductVersion 은 이 값에서 나온다.
// /makescript 와 업데이트 확인은 ProductName("BriteVo")으로 파일 이름을 만든다.
[assembly: AssemblyTitle("BriteVo")]
[assembly: AssemblyDescription("객실 난방 감시 및 제어")]
[assembly: AssemblyCompany("RenroLor")]
[assembly: AssemblyProduct("BriteVo")]
[assembly: AssemblyCopyright("Copyright © RenroLor")]
[assembly: ComVisible(false)]

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

// log4net 설정은 프로그램 설정 파일(BriteVo.exe.config)에서 읽는다.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
