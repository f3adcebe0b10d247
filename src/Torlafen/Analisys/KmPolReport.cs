/*
 * Holds the settings for one report: a date range, report name, vehicle id, name and engine
 * capacity, four cost-column configurations and two counter strings. The copy constructor makes a
 * deep copy of the column settings. Serialize and Deserialize round-trip only the dates, report
 * name and counters through an XML string built by XMLDocSupport, so the vehicle fields and column
 * settings are not carried in that string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Analisys
{
	//Параметры формирования отчета
public class KmPolParamsObj: IReportParameters
{
    //Параметры
    DateTime mDateStart;//Начальная дата интервала
    DateTime mDateStop;//Конечная дата интервала
    String mRapName;//Имя отчета
    /// <summary>
    /// Both the vehicle id and engine capacity start at -1, in the initializers and again in the
    /// parameterless constructor.
    /// </summary>
    int mMOID = -1;//Ид ТС    
    int mEngineCapacity = -1;//Объем двигателя
    string mVehicleName = "";//Имя ТС
    CostColParams mCol1;
    CostColParams mCol2;
    CostColParams mCol3;
    CostColParams mCol4;
    string mCounterStart = "";
    string mCounterStop = "";
    
    //Конструктор
    public KmPolParamsObj():base()
    {
        //Устанавливаем поля в пустые значения по умолчанию
        mDateStart = DateTime.Now;
        mDateStop = DateTime.Now;
        mVehicleName = "";
        mMOID = -1;
        mEngineCapacity = -1;        
        mCol1 = new CostColParams();
        mCol2 = new CostColParams();
        mCol3 = new CostColParams();
        mCol4 = new CostColParams();
        mCounterStart = "";
        mCounterStop = "";
    }

    //Конструктор копирования
    public KmPolParamsObj(KmPolParamsObj obj)
        : base()
    {
        // Dates, ints and strings are assigned directly; only the column objects need new
        // instances below.
        mDateStart = obj.mDateStart;
        mDateStop = obj.mDateStop;
        mRapName = obj.mRapName;
        mVehicleName = obj.mVehicleName;
        mMOID = obj.mMOID;
        mEngineCapacity = obj.mEngineCapacity;        
        // Each column is rebuilt through the CostColParams copy constructor, so changing a copy's
        // columns or tag lists leaves the source object untouched.
        mCol1 = new CostColParams(obj.mCol1);
        mCol2 = new CostColParams(obj.mCol2);
        mCol3 = new CostColParams(obj.mCol3);
        mCol4 = new CostColParams(obj.mCol4);
        mCounterStart = obj.mCounterStart;
        mCounterStop = obj.mCounterStop;
    }

    //Свойства объекта
    public DateTime DateStart
    {
        get { return mDateStart; }
        set { mDateStart = value; }
    }
    public DateTime DateStop
    {
        get { return mDateStop; }
        set { mDateStop = value; }
    }
    public String RapName
    {
        get { return mRapName; }
        set { mRapName = value; }
    }
    
    //Сериализация параметров отчета
    public string Serialize()
    {
        XMLDocSupport xmlDoc = new XMLDocSupport("Params");//Для формирования xml строки
        //Формируем строку параметров для сериализации
        xmlDoc.InitDocument();
        // Dates go through PutValuePL and strings through PutValue; Deserialize reads the same
        // paths back with GetDateTime and GetString, so a path renamed here must be renamed there
        // too.
        xmlDoc.PutValuePL("/DateStart",mDateStart);
        xmlDoc.PutValuePL("/DateStop",mDateStop);
        xmlDoc.PutValue("/RapName",mRapName);
        xmlDoc.PutValue("/CounterStart", mCounterStart);
        xmlDoc.PutValue("/CounterStop", mCounterStop);
        //Возвращаем полученную строку в качестве результата функции
        return xmlDoc.DocumentRootXML;
    }

    public ReportMainParameter GetMainParameter()
    {
        // Always returns null, so callers must handle a missing main parameter.
        return null;
    }
    public void Deserialize(string xml)
    {
        XMLDocSupport xmlDoc = new XMLDocSupport("Params");//Для разбора xml строки
        // Only the five serialized fields are overwritten; MOID, VehicleName, EngineCapacity and
        // the columns keep whatever values they held before.
        xmlDoc.LoadXML(xml);
        mDateStart = xmlDoc.GetDateTime("/DateStart");
        mDateStop = xmlDoc.GetDateTime("/DateStop");
        mRapName = xmlDoc.GetString("/RapName");
        mCounterStart = xmlDoc.GetString("/CounterStart");
        mCounterStop = xmlDoc.GetString("/CounterStop");
    }

    public int MOID
    {
        get { return mMOID; }
        set { mMOID = value; }
    }
    public string VehicleName
    {
        get { return mVehicleName; }
        set { mVehicleName = value; }
    }

    public CostColParams Col1
    {
        get { return mCol1; }
        set { mCol1 = value; }
    }
    public CostColParams Col2
    {
        get { return mCol2; }
        set { mCol2 = value; }
    }
    public CostColParams Col3
    {
        get { return mCol3; }
        set { mCol3 = value; }
    }
    public CostColParams Col4
    {
        get { return mCol4; }
        set { mCol4 = value; }
    }
    public int EngineCapacity
    {
        get { return mEngineCapacity; }
        set { mEngineCapacity = value; }
    }
    public string CounterStart
    {
        get { return mCounterStart; }
        set { mCounterStart = value; }
    }
    public string CounterStop
    {
        get { return mCounterStop; }
        set { mCounterStop = value; }
    }
}

/// <summary>
/// One cost column: whether it is shown, its title and the tag ids whose values it collects.
/// </summary>
public class CostColParams
{
    public bool Visible = true;
    public string Name = "";
    public List<int> TagsList = new List<int>();//Список тэгов для колонки
    public CostColParams()
    {
        Visible = true;
        // This overrides the empty-string initializer, so a new column is titled "Koszt".
        Name = "Koszt";
        TagsList = new List<int>();
    }
    public CostColParams(CostColParams cp)
    {
        Visible = cp.Visible;
        Name = cp.Name;
        // Copies the ints into a new list so the two columns never share one tag list.
        TagsList = new List<int>(cp.TagsList);
    }
}

}//Torlafen.Analisys
