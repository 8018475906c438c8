using System.IO; //Application.persistentDataPath 경로 참조 설정
using System.Xml; //XmlDocument 사용 설정
using System.Text; //인코딩 사용 설정
using System.Runtime.Serialization.Formatters.Binary; //Class > ASCII 코드 변환 프로세스 설정 
using System.Runtime.Serialization; //Class > ASCII 코드 변환 프로세스 설정
using System.Xml.Serialization; // Xml 변환 설정
using System; //컴파일 시간이 요구되는 CLI 보급 형식 시스템 선언
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InShip_AllySaveStatus : MonoBehaviour {
    public static ShipStatus _ShipStatus;
    private string ShipData;

    private string FileLocation; //저장위치
    private string FileName; //이름

    public List<InShip_Status> _InShip_Status = new List<InShip_Status>();
    public List<ShipStatus> shipStatusSave = new List<ShipStatus>();
    public bool aa;

    public void StatusCheck(InShip_Status _InShip_Status)
    {
        if(_InShip_Status.SC.varHull > 0)
        {
            ShipStatus statusSave = new ShipStatus();
            statusSave.shipCode = _InShip_Status.shipCode;
            statusSave.maxHull = _InShip_Status.SC.maxHull;
            statusSave.varHull = _InShip_Status.SC.varHull;
            statusSave.maxPower = _InShip_Status.SC.maxPower;
            
            shipStatusSave.Add(statusSave);
        }
    }

    void Awake()
    {
        if(_ShipStatus == null)_ShipStatus = new ShipStatus();

        FileLocation = Application.persistentDataPath + "/";

        //기존 파일 불러오기
        if (Directory.Exists(Application.persistentDataPath))
        {
            DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
            if (dir.GetFiles().Length != 3)
            {
                foreach (FileInfo fi in dir.GetFiles())
                {
                    if (fi.Name == "ShipStatus.xml")
                        fi.Delete();
                }
            }
        }

        FileName = "ShipStatus.xml"; //XML파일 이름 알려줌.
        LoadXML("ShipStatus");
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q) && !aa)
        {
            aa = true;
        }
        if (aa)
        {
            StartCoroutine(SaveShipStatus());
            aa = false;
        }
    }

    IEnumerator SaveShipStatus()
    {
        for (int i = 0; i < _InShip_Status.Count; ++i )
        {
            StatusCheck(_InShip_Status[i]);
        }
        
        string SpecialWeaponSkill_List = null;
        SpecialWeaponSkill_List += SerializeObject(shipStatusSave, "List<InShip_Status>");

        CreateXML(SpecialWeaponSkill_List); //XML 파일 생성.
        yield return new WaitForSeconds(0);
    }

    private void CreateXML(string data)
    {
        StreamWriter writer; //StreamWriter에서 파일 작성 (writer에서 쓰고 읽을 수 있음).
        FileInfo info = new FileInfo(FileLocation + FileName); //FileLoacation 위치에서 FileName 이름의 파일을 info 선언.
        info.Delete(); //미리 있었던 파일은 삭제.
        writer = info.CreateText(); //info의 파일을 writer로 작성.
        writer.Write(data); // data를 writer에 입력한 후 writer로 파일 작성.
        writer.Close(); //종료.
    }

    private void LoadXML(string ClassType)
    {
        StreamWriter writer;
        StreamReader reader; 
        //StreamReader에서 파일 읽을 수 있음.

        FileInfo info = new FileInfo(FileLocation + FileName);
        string xmldata = null;

        if (!info.Exists)
        {
            writer = info.CreateText();
            if (ClassType == "ShipStatus")
            {
                ShipStatus defaultSS = new ShipStatus();
                defaultSS.shipCode = "2020101";
                defaultSS.maxHull = 0;
                defaultSS.varHull = 0;
                defaultSS.maxPower = 0;
                xmldata = SerializeObject(defaultSS, "ShipStatus"); //defaultSS의 Ship Status를 string 형태인 xmldata로 반환.
                writer.Write(xmldata); //writer에 xmldata를 입력.
                writer.Close(); //writer에 입력한 내용 저장 후 writer 종료.
                _ShipStatus = (ShipStatus)DeserializeObject(xmldata, "ShipStatus"); //xmldata는 ShipStatus xml 파일 속 string 데이터이다. 그 데이터를 변환하여 deserialize 만듬.
            }
            writer.Close();
        }
        else
        {
            reader = info.OpenText();
            if (ClassType == "ShipStatus")
            {
                xmldata = reader.ReadToEnd(); //전체.
                reader.Close(); //읽기 종료.
                if (xmldata.Contains("<ArrayOfShipStatus"))
                {
                    List<ShipStatus> loaded = (List<ShipStatus>)DeserializeObject(xmldata, "List<InShip_Status>");
                    if (loaded != null && loaded.Count > 0) _ShipStatus = loaded[0];
                }
                else
                {
                    _ShipStatus = (ShipStatus)DeserializeObject(xmldata, "ShipStatus"); //xmldata는 ShipStatus xml 파일 속 string 데이터이다. 그 데이터를 변환하여 deserialize 만듬.
                }
            }
        }
    }

    /// <summary> 
    /// Serialize an object.
    /// 객체 직렬화.
    /// </summary> 
    /// <param name="pObject">Object to serialize. / 직렬화 할 객체.</param> 
    /// <returns>Returns a string value./ 문자열 값 반환.</returns> 
    private string SerializeObject(object pObject, string ClassType)
    {
        string XmlizedString = null;

        if (ClassType == "ShipStatus")
        {
            //ShipStatus defaultSS 객체 직렬화
            MemoryStream memoryStream = new MemoryStream(); //MemoryStream에 문자가 아닌 파일 형식으로 저장 > 읽기와 저장 시에 스트림이 아니라 메모리상의 속도가 훨씬 빠르다.
            XmlSerializer xs = new XmlSerializer(typeof(ShipStatus));//XmlSerializer를 xs로 생성.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8); //바이트가 UTF-8 형식으로 인코딩된 XmlTextWriter > XmlTextWriter를 xmlTextWriter로 복제.
            xs.Serialize(xmlTextWriter, pObject); //객체 직렬화.
            memoryStream = (MemoryStream)xmlTextWriter.BaseStream; //xmlTextWriter를 memoryStream에 대입.
            XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());//UTF8ByteArrayToString 함수 데이터를 반환.
        }
        else if (ClassType == "List<InShip_Status>")
        {
            //ShipStatus 리스트 객체 직렬화
            MemoryStream memoryStream = new MemoryStream();
            XmlSerializer xs = new XmlSerializer(typeof(List<ShipStatus>));
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            xs.Serialize(xmlTextWriter, pObject);
            memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
            XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        }

        return XmlizedString;
    }

    /// <summary> 
    /// Reconstitute an object from an XML string
    /// 객체 역직렬화.
    /// </summary> 
    /// <param name="pXmlizedString">XML 된 문자열</param> 
    /// <returns>역직렬화된 객체</returns> 
    private object DeserializeObject(string pXmlizedString, string ClassType)
    {
        if (ClassType == "ShipStatus")
        {
            //ShipStatus defaultSS 객체 역직렬화
            XmlSerializer xs = new XmlSerializer(typeof(ShipStatus)); //필요한 xmlSerializer 생성.
            MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
            return xs.Deserialize(memoryStream); //xs에 memoryStream을 불러옴. -> memoryStream은 StringToUTF8ByteArray(pXmlizedString). -> pXmlizedString를 MemoryStream로 읽어옴 -> 즉 xs는 pXmlizedString의 값을 불러옴.
        }
        else if (ClassType == "List<InShip_Status>")
        {
            //ShipStatus 리스트 객체 역직렬화
            XmlSerializer xs = new XmlSerializer(typeof(List<ShipStatus>));
            MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
            return xs.Deserialize(memoryStream);
        }
        return null;
    }

    /// <summary> 
    /// UTF8 Byte Array to String
    /// UTF8 바이트 배열을 string 형식으로 변환.
    /// </summary> 
    /// <returns>UTF8로 쓰여진 스트링</returns> 
    private string UTF8ByteArrayToString(byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding(); //UTF8 Encoding 방식.
        string constructedString = encoding.GetString(characters);
        return constructedString;
    }

    /// <summary> 
    /// String을 UTF8 Byte Array으로 변환
    /// </summary> 
    private Byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        Byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }
    
    [Serializable]
    public class ShipStatus
    {
        public string shipCode;
        public float maxHull;
        public float varHull;
        public float maxPower;
        public ShipStatus()
        {
            shipCode = null;
            maxHull = 0;
            varHull = 0;
            maxPower = 0;
        }

        public ShipStatus(string shipCode, float maxHull, float varHull, float maxPower)
        {
            this.shipCode = shipCode;
            this.maxHull = maxHull;
            this.varHull = varHull;
            this.maxPower = maxPower;
        }
    }
}
