/*
 * Turns raw integer readings into calibrated values, configured from XML. Calibration.FromXML
 * finds the calibration element whose paramType attribute matches the requested parameter type. It
 * then dispatches on that element's type attribute to one of five subclasses, and each subclass's
 * FromXML reparses the element, picks its data block and reads its settings. Missing elements or
 * attributes and unparsable numbers give null rather than an object. GetValue returns a boxed
 * double, or a boxed bool for CalibrationBinary, so callers unbox according to the calibration
 * type.
 */
using System;
using Torlafen.DataTypes;
using System.Xml;
using System.Globalization;

namespace Torlafen.SrvTools
{
    /// <summary>
    /// Baza dla poszczególnych kalibracji
    /// </summary>
    public abstract class Calibration
    {
        public abstract CalibrationType GetCalibrationType();
        public abstract object GetValue(uint iValue);
        public abstract object GetValue(int iValue);

        /// <summary>
        /// Only the empty string is checked up front; malformed XML is caught by the bare catch
        /// below and also returns null.
        /// </summary>
        public static Calibration FromXML(string xml, ParamTypes paramType)
        {
            if (xml == "")
                return null;

            XmlDocument xmlDoc = new XmlDocument();
            // Without a resolver, LoadXml does not fetch DTDs or other external resources the text
            // refers to.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(xml);
            }
            catch
            {
                return null;
            }
            // wyznaczenie właściwego bloku kalibracji
            XmlNode calibrationNode = xmlDoc.SelectSingleNode("descendant::calibration[@paramType=\"" + paramType.ToString() + "\"]");
            // Only the first matching element counts, and it matches on the enum member's name
            // text, so the XML must spell it with the same case.
            if (calibrationNode == null)
                return null;

            XmlAttribute typeAttr = calibrationNode.Attributes["type"];
            if(typeAttr == null)
                return null;

            // Type names match case-sensitively, and each subclass receives only this element's
            // markup; an unknown type returns null.
            switch (typeAttr.Value)
            {
                case "Linear":
                    return CalibrationLinear.FromXML(calibrationNode.OuterXml);
                   
                case "MultiplerOffset":
                    return CalibrationMulOff.FromXML(calibrationNode.OuterXml);
               
                case "Voltage":
                    return CalibrationVoltage.FromXML(calibrationNode.OuterXml);

                case "Temperature":
                    return CalibrationTemperature.FromXML(calibrationNode.OuterXml);

                case "Binary":
                    return CalibrationBinary.FromXML(calibrationNode.OuterXml);
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Kalibracja tabelaryczna
    /// </summary>
    public class CalibrationLinear:Calibration
    {
        /// <summary>
        /// InTab and OutTab are parallel arrays holding Count points in insertion order; TabSize is
        /// their allocated length, and only indexes below Count hold points.
        /// </summary>
        int TabSize;
        uint[] InTab;
        double[] OutTab;
        int Count;
        /// <summary>
        /// True when the first input exceeds the last, meaning the table runs downward; GetValue
        /// then mirrors its comparisons. Only the two ends are compared, so the inputs in between
        /// must be monotonic.
        /// </summary>
        bool ReverseOrder;

        public CalibrationLinear()
        {
            TabSize = 50;
            InTab = new uint[TabSize];
            OutTab = new double[TabSize];
            Count = 0;
            ReverseOrder = false;
        }
        // Usuwanie wszystkich punktów
        public void Clear()
        {
            // Keeps the arrays and ReverseOrder as they are; ReverseOrder is recomputed by the
            // next Add.
            Count = 0;
        }
        // Dodanie punktu do tablicy
        public void Add(uint iValue, double oValue)
        {
            // Doubles capacity when full, e.g. the 51st point grows the arrays from 50 to 100
            // slots; Array.Resize copies the existing points.
            if (Count >= TabSize)
            {
                TabSize *= 2;
                Array.Resize(ref InTab, TabSize);
                Array.Resize(ref OutTab, TabSize);
            }
            InTab[Count] = iValue;
            OutTab[Count] = oValue;
            Count++;
            // With a single point both ends are the same entry, so this is false.
            ReverseOrder = InTab[0] > InTab[Count - 1];
        }

        public bool IsCorrectCalibration()
        {
            // Two points are the minimum for interpolation. FromXML does not call this and also
            // returns one-point tables, for which GetValue returns that point's output for every
            // input.
            return Count >= 2;
        }

        public override object GetValue(uint iValue)
        {
            // Count must be at least one, because InTab[Count - 1] is read on every call.
            int p0 = 0, p1 = Count - 1;

            // sprawdzenie czy wartość mieści się w skali
            if (!ReverseOrder)
            {
                // Inputs outside the table are clamped to the end outputs, not extrapolated.
                if (iValue <= InTab[0])
                    return OutTab[0];
                else
                    if (iValue >= InTab[Count - 1])
                    return OutTab[Count - 1];
            }
            else
            {
                if (iValue >= InTab[0])
                    return OutTab[0];
                else
                    if (iValue <= InTab[Count - 1])
                    return OutTab[Count - 1];
            }

            // Binary search keeps InTab[p0] <= iValue < InTab[p1] (mirrored when reversed) until
            // the indexes are adjacent. The clamps above ensure the input lies strictly inside the
            // table. An exact hit on a point moves p0 onto it, so that point's own output is
            // returned.
            while (p1 - p0 != 1)
            {
                int pc = (p1 + p0) / 2;
                if (!ReverseOrder)
                {
                    if (iValue >= InTab[pc])
                        p0 = pc;
                    else
                        p1 = pc;
                }
                else
                {
                    if (iValue <= InTab[pc])
                        p0 = pc;
                    else
                        p1 = pc;
                }
            }
            // Casting to int before subtracting keeps the negative steps of a descending table
            // from wrapping as uint. Example: points (100, 0) and (200, 10) with input 150 give
            // slope 10 / 100 = 0.1 and result 0 + 50 * 0.1 = 5.
            double dOut = (OutTab[p1] - OutTab[p0]) / ((int)InTab[p1] - (int)InTab[p0]);
            return OutTab[p0] + ((int)iValue - (int)InTab[p0]) * dOut;
        }

        public override object GetValue(int iValue)
        {
            // A negative int becomes a large uint, e.g. -1 turns into 4294967295, and is clamped
            // to an end of the table.
            return GetValue((uint)iValue);
        }

        public override CalibrationType GetCalibrationType()
        {
            return CalibrationType.Linear;
        }

        public static CalibrationLinear FromXML(string xml)
        {
            // utworzenie drzewa XML
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // Parse errors here are not caught, unlike in the base FromXML.
            xmlDoc.LoadXml(xml);            
            // bestNode stays null until a block is chosen; the first undated block is taken unless
            // a dated block replaces it.
            XmlNode bestNode = null;
            DateTime bestDate = DateTime.MinValue;

            // wyszukanie właściwego bloku danych (najpóźniejszy dokument)
            XmlNodeList nodes = xmlDoc.SelectNodes("descendant::points");
            // The latest parseable date wins; equal dates keep the earlier block, and blocks with
            // unparseable dates are ignored.
            foreach (XmlNode node in nodes)
            {
                XmlAttribute dateAttr = node.Attributes["date"];
                if (dateAttr == null)
                {
                    if (bestNode == null)
                        bestNode = node;

                    continue;
                }

                DateTime date;
                if (DateTime.TryParse(dateAttr.Value, out date))
                {
                    if (date > bestDate)
                    {
                        bestDate = date;
                        bestNode = node;
                    }
                }
            }
            // If every block had an unparseable date, nothing was chosen and the first block is
            // used; with no points block at all, the whole document is searched for points.
            if (bestNode == null)
                bestNode = nodes.Count > 0 ? nodes[0] : xmlDoc;
            // odczyt danych
            nodes = bestNode.SelectNodes("descendant::point");
            if(nodes.Count <= 0)
                return null;

            // Outputs are read with fixed Polish number rules that ignore user overrides. A comma
            // is the decimal separator, so "1,5" reads as 1.5, while "1.5" fails and its point is
            // skipped.
            NumberFormatInfo numberProvider = new CultureInfo("pl-PL", false).NumberFormat;
            
            CalibrationLinear cal = new CalibrationLinear();
            foreach (XmlNode node in nodes)
            {
                XmlAttribute attrIn = node.Attributes["in"];
                XmlAttribute attrOut = node.Attributes["out"];
                // Inputs are parsed with the current culture. A point with a missing or unparsable
                // in or out is skipped silently. Points are appended in document order and never
                // sorted, so the XML must list inputs monotonically.
                if (attrIn == null || !uint.TryParse(attrIn.Value, out uint iData))
                    continue;
                if (attrOut == null || !double.TryParse(attrOut.Value, NumberStyles.Float, numberProvider, out double oData))
                    continue;
                cal.Add(iData, oData);
            }

            // Returns null only when no point survived; a single point is accepted.
            if (cal.Count <= 0)
                return null;
            
            return cal;
        }
    }

    /// <summary>
    /// Kalibracja liniowa
    /// </summary>
    public class CalibrationMulOff : Calibration
    {
        double Multipler;
        double Offset;

        public CalibrationMulOff()
        {
            Multipler = 1;
            Offset = 0;
        }

        public CalibrationMulOff(double multipler, double offset)
        {
            Multipler = multipler;
            Offset = offset;
        }

        public override CalibrationType GetCalibrationType()
        {
            return CalibrationType.MultiplerOffset;
        }

        /// <summary>
        /// Example: multiplier 0.5, offset 10 and input 20 give 20 * 0.5 + 10 = 20.
        /// </summary>
        public override object GetValue(uint iValue)
        {
            return (double)iValue * Multipler + Offset;
        }

        public override object GetValue(int iValue)
        {
            // Unlike the table and voltage types, this overload keeps the sign, so -4 with the
            // same settings gives 8.
            return (double)iValue * Multipler + Offset;
        }


        public static CalibrationMulOff FromXML(string xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            // bestNode starts at the whole document, not null, so an undated data block is never
            // picked on its own. With no dated block, the multipler and offset read below are the
            // first ones anywhere in the document.
            XmlNode bestNode = xmlDoc;
            DateTime bestDate = DateTime.MinValue;

            // wyszukanie właściwego bloku danych (najpóźniejszy dokument)
            XmlNodeList nodes = xmlDoc.SelectNodes("descendant::data");
            foreach (XmlNode node in nodes)
            {
                XmlAttribute dateAttr = node.Attributes["date"];
                if (dateAttr == null)
                {
                    if (bestNode == null)
                        bestNode = node;

                    continue;
                }

                DateTime date;
                if (DateTime.TryParse(dateAttr.Value, out date))
                {
                    if (date > bestDate)
                    {
                        bestDate = date;
                        bestNode = node;
                    }
                }
            }

            // Same fixed Polish number rules as the table reader, with commas as decimal
            // separators.
            NumberFormatInfo numberProvider = new CultureInfo("pl-PL", false).NumberFormat;
            XmlNode multiper = bestNode.SelectSingleNode("descendant::multipler");
            XmlNode offset = bestNode.SelectSingleNode("descendant::offset");
            // Both elements and both value attributes are required; any gap returns null instead
            // of falling back to 1 and 0.
            if (multiper == null || offset == null)
                return null;

            XmlAttribute attrMultiper = multiper.Attributes["value"];
            XmlAttribute attrOffset = offset.Attributes["value"];

            if (attrMultiper == null || !double.TryParse(attrMultiper.Value, NumberStyles.Float, numberProvider, out double multiper1))
                return null;
            if (attrOffset == null || !double.TryParse(attrOffset.Value, NumberStyles.Float, numberProvider, out double offset1))
                return null;

            return new CalibrationMulOff(multiper1, offset1);
        }
    }

    /// <summary>
    /// Kalibracja napięcia
    /// </summary>
    public class CalibrationVoltage : Calibration
    {
        public enum VoltageLevel
        {
            V24,
            V12
        }

        /// <summary>
        /// Set by the constructor to 56 for V24 and 27 for V12; the initial 4.7 is replaced for
        /// both defined levels.
        /// </summary>
        double VL;

        public CalibrationVoltage(VoltageLevel vLevel)
        {
            VL = 4.7;
            if(vLevel == VoltageLevel.V24)
                VL = 56;
            if(vLevel == VoltageLevel.V12)
                VL = 27;
        }

        public override CalibrationType GetCalibrationType()
        {
            return CalibrationType.Voltage;
        }

        public override object GetValue(uint iValue)
        {
            // Example at V12: 1000 * 2.5 * (27 + 4.7) / 19251.2 ≈ 4.117.
            return (double)iValue * 2.5 * (VL + 4.7) / 19251.2;
        }

        public override object GetValue(int iValue)
        {
            // Negative inputs become large uint values through the cast and so give large positive
            // results.
            return GetValue((uint)iValue);
        }

        public static CalibrationVoltage FromXML(string xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            // As in the other readers, bestNode starts at the document, so without a dated data
            // block the first instalationVoltageLevel anywhere is read.
            XmlNode bestNode = xmlDoc;
            DateTime bestDate = DateTime.MinValue;

            // wyszukanie właściwego bloku danych (najpóźniejszy dokument)
            XmlNodeList nodes = xmlDoc.SelectNodes("descendant::data");
            foreach (XmlNode node in nodes)
            {
                XmlAttribute dateAttr = node.Attributes["date"];
                if (dateAttr == null)
                {
                    if (bestNode == null)
                        bestNode = node;

                    continue;
                }

                DateTime date;
                if (DateTime.TryParse(dateAttr.Value, out date))
                {
                    if (date > bestDate)
                    {
                        bestDate = date;
                        bestNode = node;
                    }
                }
            }
            // odczyt danych
            XmlNode instalationVoltageLevel = bestNode.SelectSingleNode("descendant::instalationVoltageLevel");
            if(instalationVoltageLevel == null)
                return null;
            XmlAttribute levelAttr = instalationVoltageLevel.Attributes["value"];
            if(levelAttr == null)
                return null;

            // Only the exact strings V12 and V24 are accepted; anything else returns null.
            switch(levelAttr.Value)
            {
                case "V12":
                    return new CalibrationVoltage(CalibrationVoltage.VoltageLevel.V12);
                case "V24":
                    return new CalibrationVoltage(CalibrationVoltage.VoltageLevel.V24);
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Kalibracja temperatury
    /// </summary>
    public class CalibrationTemperature : Calibration
    {
        /// <summary>
        /// The parameterless constructor uses 4200 and 100, while FromXML takes both values from
        /// the XML.
        /// </summary>
        double B;
        double R0;

        const double Rserii = 56;
        const double T0 = 273.15;
        const double T25 = T0 + 25;
       
        public CalibrationTemperature()
        {
            B = 4200;
            R0 = 100;
        }

        public CalibrationTemperature(double b, double r0)
        {
            B = b;
            R0 = r0;            
        }

        public override CalibrationType GetCalibrationType()
        {
            return CalibrationType.Temperature;
        }

        public override object GetValue(uint iValue)
        {
            // Example with B 4200, R0 100 and input 1470: 229376 / 147000 - 0.56 ≈ 1.00038, whose
            // log ≈ 0.00038; adding 4200 / 298.15 ≈ 14.0869 gives 14.0873, and 4200 / 14.0873 -
            // 273.15 ≈ 24.99. With these settings, input 0 gives -273.15, and inputs above 4096
            // make the log argument negative, so the result is NaN.
            return B / (Math.Log(229376.0 / (R0 * (double)iValue) - Rserii / R0) + (B / T25)) - T0;
        }

        public override object GetValue(int iValue)
        {
            return GetValue((uint)iValue);
        }

        public static CalibrationTemperature FromXML(string xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            // Same block choice as the other readers; b and r0 come from the chosen dated block,
            // or else from anywhere in the document.
            XmlNode bestNode = xmlDoc;
            DateTime bestDate = DateTime.MinValue;

            // wyszukanie właściwego bloku danych (najpóźniejszy dokument)
            XmlNodeList nodes = xmlDoc.SelectNodes("descendant::data");
            foreach (XmlNode node in nodes)
            {
                XmlAttribute dateAttr = node.Attributes["date"];
                if (dateAttr == null)
                {
                    if (bestNode == null)
                        bestNode = node;

                    continue;
                }

                DateTime date;
                if (DateTime.TryParse(dateAttr.Value, out date))
                {
                    if (date > bestDate)
                    {
                        bestDate = date;
                        bestNode = node;
                    }
                }
            }
            // odczyt danych

            NumberFormatInfo numberProvider = new CultureInfo("pl-PL", false).NumberFormat;
            XmlNode b = bestNode.SelectSingleNode("descendant::b");
            XmlNode r0 = bestNode.SelectSingleNode("descendant::r0");
            if (b == null || r0 == null)
                return null;

            XmlAttribute attrB = b.Attributes["value"];
            XmlAttribute attrR0 = r0.Attributes["value"];

            if (attrB == null || !double.TryParse(attrB.Value, NumberStyles.Float, numberProvider, out double b1))
                return null;
            if (attrR0 == null || !double.TryParse(attrR0.Value, NumberStyles.Float, numberProvider, out double r01))
                return null;

            return new CalibrationTemperature(b1, r01);
        }
    }

    public class CalibrationBinary : Calibration
    {
        int Threshold;

        public CalibrationBinary(int threshold)
        {
            Threshold = threshold;
        }

        public override CalibrationType GetCalibrationType()
        {
            return CalibrationType.Binary;
        }

        public override object GetValue(uint iValue)
        {
            // Widening to long keeps inputs above int.MaxValue positive, e.g. 3000000000 against
            // threshold 5 is true; an input equal to the threshold also gives true.
            return ((long)iValue >= Threshold) ? true : false;
        }

        public override object GetValue(int iValue)
        {
            // Negative inputs keep their sign here, so -1 against threshold 0 is false.
            return (iValue >= Threshold) ? true : false;
        }

        public static CalibrationBinary FromXML(string xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            // Same block choice as the other readers.
            XmlNode bestNode = xmlDoc;
            DateTime bestDate = DateTime.MinValue;

            // wyszukanie właściwego bloku danych (najpóźniejszy dokument)
            XmlNodeList nodes = xmlDoc.SelectNodes("descendant::data");
            foreach (XmlNode node in nodes)
            {
                XmlAttribute dateAttr = node.Attributes["date"];
                if (dateAttr == null)
                {
                    if (bestNode == null)
                        bestNode = node;

                    continue;
                }

                DateTime date;
                if (DateTime.TryParse(dateAttr.Value, out date))
                {
                    if (date > bestDate)
                    {
                        bestDate = date;
                        bestNode = node;
                    }
                }
            }

            // odczyt danych
            XmlNode threshold = bestNode.SelectSingleNode("descendant::threshold");
            if (threshold == null)
                return null;
            XmlAttribute attr = threshold.Attributes["value"];
            // The threshold must parse as an integer with the current culture; a decimal or
            // missing value returns null.
            if (attr == null || !int.TryParse(attr.Value, out int threshold1))
                return null;

            return new CalibrationBinary(threshold1);
        }
    }
}
