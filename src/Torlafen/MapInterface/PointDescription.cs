using System;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;

using FentaTo.Log;
using Torlafen.Utils;

namespace Torlafen.MapInterface
{
    /// <summary>
    /// Opisuje nieokrojoną dokładność lokalizacji, w sposób skrótowy.
    /// </summary>
    public class PointDescription
    {
        /// <summary>
        /// Opisuje nazwę wysokiego elementu w hierarchi obszarów geograficznych w Polsce to województwo,
        /// ale sporo notacji polskiego systemu samorządowego jest opisywanych, na przykład NUTS.
        /// </summary>
        public string AreaName0 = null;
        /// <summary>
        /// Opisuje obszar geograficzny
        /// </summary>
        public string AreaName1 = null;
        /// <summary>
        /// Opisuje obszar geograficzny
        /// </summary>
        public string AreaName2 = null;
        /// <summary>
        /// Opisuje obszar geograficzny
        /// </summary>
        public string AreaName3 = null;
        /// <summary>
        /// Zapewnia dostęp do kodu pocztowego.
        /// </summary>
        public string Zip = null;
        /// <summary>
        /// Nazwa miasta ode.
        /// </summary>
        public NamedPoint City = new NamedPoint();
        /// <summary>
        /// Opisuje najbliższy punkt zamieszkania, drogę krajową/stanową/wojewódzką ale z pominięciem 
        /// międzynarodowej.
        /// </summary>
        public NamedPoint Road = new NamedPoint();
        /// <summary>
        /// Opisuje najbliższy punkt zamieszkania, drogę międzynarodową.
        /// </summary>          
        public NamedPoint InternationalRoad = new NamedPoint();
        /// <summary>
        /// Opisuje najbliższy punkt zamieszkania, ulicę bocznicową.
        /// </summary>            
        public NamedPoint Street = new NamedPoint();
        /// <summary>
        /// Opisuje najbliższy numer domu.
        /// </summary>         
        public NamedPoint HouseNr = new NamedPoint();
        /// <summary>
        /// Element naturalny rzeka/jezioro/lub inny.
        /// </summary>            
        public NamedPoint Natural = new NamedPoint();

        // Wyrażenie regularne do znalezienie elementów do zamiany
        private Regex reg = new Regex(@"\{[^\{]+\}", RegexOptions.Multiline | RegexOptions.Compiled);


        /// <summary>
        /// The regular expression field is built once per instance with RegexOptions.Compiled.
        /// </summary>
        public PointDescription()
        {
        }

        /// <summary>
        /// Konwertuje dostępne informacje na tekst.
        /// </summary>
        /// <param name="f">Format do konwersji:
        /// 0 - nazwy regionów - wejście maski - {0}
        /// 1 - nazwy regionów - wejście maski - {1}
        /// 2 - nazwy regionów - wejście maski - {2}
        /// 3 - nazwy regionów - wejście maski - {3}
        /// Z - kod pocztowy - wejście maski - {Z}
        /// C - Nazwa miasta - wejście maski - {C}
        /// R - Nazwa drogi krajowej lub wojewódzkiej - wejście maski - {R}
        /// I - Nazwa drogi międzynarodowej - wejście maski - {I}
        /// S - Nazwa ulicy bocznicowej - wejście maski {S}
        /// H - Numer domu - wejście maski {H}
        /// T - Ulica i Numer domu, czyli Street i HouseNr - wejście maski {T}
        /// N - Opis naturalny, rzeka, jezior, i.t.p. Natural - wejście maski {N}
        /// Opcjonalne formatowanie:
        /// {MASKA|PRE|POST} - Gdy jest opis wstaw PRE+" "+opis+POST.
        /// </param>
        /// <returns>Tekstowa postać informacji.</returns>
        public string ToString(string f)
        {
            // The second argument does not affect the output.
            return ToString(f, "-");
        }

        /// <summary>
        /// Konwertuje dostępne informacje na tekst.
        /// </summary>
        /// <param name="f">Format do konwersji:
        /// 0 - nazwy regionów - wejście maski - {0}        
        /// 1 - nazwy regionów - wejście maski - {1}        
        /// 2 - nazwy regionów - wejście maski - {2}       
        /// 3 - nazwy regionów - wejście maski - {3}        
        /// Z - kod pocztowy - wejście maski - {Z}        
        /// C - Nazwa miasta - wejście maski - {C}        
        /// R - Nazwa drogi krajowej lub wojewódzkiej - wejście maski - {R}        
        /// I - Nazwa drogi międzynarodowej - wejście maski - {I}        
        /// S - Nazwa ulicy bocznicowej - wejście maski {S}        
        /// H - Numer domu - wejście maski {H}        
        /// T - Ulica i Numer domu, czyli Street i HouseNr - wejście maski {T}        
        /// N - Opis naturalny, rzeka, jezior, i.t.p. Natural - wejście maski {N}        
        /// Opcjonalne formatowanie:        
        /// {MASKA|PRE|POST} - Gdy jest opis wstaw PRE+" "+opis+POST.
        /// </param>
        /// <param name="empty">Nieużywany.</param>
        /// <returns>Tekstowa postać informacji.</returns>
        public string ToString(string f,string empty)
        {
            // A copy of the format is edited, while the matches are taken from the original f, so
            // match values stay valid while conv changes.
            string conv = (string)f.Clone();

            // The pattern matches "{" followed by one or more non-"{" characters up to "}". For
            // example, "{C}, {S|ul.|}" gives two matches.
            MatchCollection matches = reg.Matches(f);
            // Brak znalezionych do zamiany elementów
            if (matches.Count <= 0)
                return "";
            // Wystąpiły elementy do zamiany
            foreach (Match mt in matches)
            {
                // Trim strips only the outer braces, so "{S|ul.|}" becomes "S|ul.|".
                string m = mt.Value.Trim(new char[] { '{', '}' });                                    
                // outName receives the value of the mask element, or "" when the element is not
                // filled.
                string outName;
                // Jest jakaś wartość podobna do {IF|T|F}
                if (m.Contains("|"))
                {
                    // With "|" the token is KEY|PRE or KEY|PRE|POST. Any other count of parts
                    // throws ArgumentException.
                    string[] inname = m.Split(new char[] { '|' });
                    if (inname.Length < 2 || inname.Length > 3)
                        throw new ArgumentException("Parsing the formatting string failed.", m);

                    // The first part selects the field. The remaining parts only wrap it.
                    outName = GetName(inname[0]);
                    if (!string.IsNullOrEmpty(outName))
                    {
                        // The result is PRE + space + value + POST. For example, "{S|ul.|,}" with
                        // Street "Polna" gives "ul. Polna,".
                        string expand = string.Format("{0} {1}{2}", inname[1], outName, inname.Length == 3 ? inname[2] : "");
                        // Replace changes every identical occurrence of the token at once.
                        conv = conv.Replace(mt.Value, expand);
                    }
                    else
                    {
                        // When the value is empty, the whole token including PRE and POST is
                        // dropped, so no orphan prefix is left.
                        conv = conv.Remove(conv.IndexOf(mt.Value), mt.Value.Length);
                    }
                    
                }
                else
                {
                    // Without "|", the token name is looked up directly, ignoring case.
                    outName = GetName(m);
                    if (!string.IsNullOrEmpty(outName))
                    {
                        // Every occurrence of the same token is replaced at once.
                        conv = conv.Replace(mt.Value, outName);
                    }
                    else
                    {
                        // Lipa bo gdy nie ma to powstaje dziwny ciąg znaków, bez replace
                        conv = conv.Remove(conv.IndexOf(mt.Value), mt.Value.Length);
                    }
                }
            }

            // Text outside the braces is kept unchanged. When the format has no tokens, "" is
            // returned rather than the format.
            return conv;
        }

        /// <summary>
        /// Znajduje wartość elementu maski.
        /// </summary>
        /// <param name="p">Symbol elementu maski</param>
        /// <returns>Wartość tekstowa elementu.</returns>
        private string GetName(string p)
        {
            // Lower-case keys work too, so "{c}" and "{C}" give the same value.
            string UpName = p.ToUpper();
            switch (UpName)
            {
                    // ----------------------------------
                    /// 0 - Etykieta regionu 0
                case "0":
                    // The area names and Zip are returned as stored, so they may be null. The
                    // caller handles null with IsNullOrEmpty.
                    return AreaName0;
                    // ----------------------------------
                    /// 1 - Etykieta regionu 1
                case "1":
                    return AreaName1;
                    // ----------------------------------
                    /// 2 - Etykieta regionu 2
                case "2":
                    return AreaName2;
                    // ----------------------------------
                    /// 3 - Etykieta regionu 3
                case "3":
                    return AreaName3;
                    // ----------------------------------
                    /// Z - Kod pocztowy
                case "Z":
                    return Zip;
                    // ----------------------------------
                    /// C - Nazwa miasta
                case "C":
                    // Null and empty names both map to "", so the caller treats them as absent.
                    if (City.Name != null && City.Name.Length > 0)
                        return City.Name;
                    return "";
                    // ----------------------------------
                    /// R - Nazwa drogi Krajowej 
                case "R":
                    if (Road.Name != null && Road.Name.Length > 0)
                        return Road.Name;
                    return "";
                    // ----------------------------------
                    /// I - Nazwa drogi międzynarodowej
                case "I":
                    if (InternationalRoad.Name != null && InternationalRoad.Name.Length > 0)
                        return InternationalRoad.Name;
                    return "";
                    // ----------------------------------
                    /// S - Ulica
                case "S":
                    if (Street.Name != null && Street.Name.Length > 0)
                        return Street.Name;
                    return "";
                    // ---------------------------------
                    /// H - Dom
                case "H":
                    if (HouseNr.Name != null && HouseNr.Name.Length > 0)
                        return HouseNr.Name;
                    return "";
                    // ---------------------------------
                    /// T - Dom i ulica
                case "T":
                    // Składa się z dwóch elementów - ulicy i numeru domu
                    string street = Street.Name != null && Street.Name.Length > 0 ? Street.Name : "";
                    // The street and the house number are joined with a single space. With only a
                    // house number present, the number alone is returned, and with neither, "" is
                    // returned.
                    if (HouseNr.Name != null && HouseNr.Name.Length > 0)
                    {
                        if (street == "")
                            street = HouseNr.Name;
                        else
                            street = street + " " + HouseNr.Name;
                    }

                    return street;
                    // ---------------------------------
                    /// N - Rzeka/Jezioro Opis naturalny
                case "N":
                    if (Natural.Name != null && Natural.Name.Length > 0)
                        return Natural.Name;
                    return "";
                    // ---------------------------------
                    /// Nieznane argumenty
            }

            // An unknown key yields "", so its token is removed from the output rather than
            // reported.
            return "";
        }

        /// <summary>
        /// Konwertuje opis z postaci SXML na obiekt.
        /// </summary>
        /// <param name="xml">Dane w postaci SXML, standardowe lub krótkie</param>
        /// <param name="shortNames">PRawda jeżeli zastosować do pobrania SXML z zastosowaniem skróconych nazw</param>
        /// <returns>Prawda jeżeli wczytano obiekt</returns>
        public bool FromXML(string xml, bool shortNames)
        {
            // Null or empty input returns false without logging.
            if (string.IsNullOrEmpty(xml))
                return false;
            // Wykonaj odczyt
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Setting XmlResolver to null stops LoadXml from fetching external DTDs or
                // entities.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xml);
                // The first child node is taken as the root, so input that starts with a
                // declaration or comment will not be read as intended.
                XmlNode xmlRoot = xmlDoc.ChildNodes[0];

                // A missing element makes SelectSingleNode return null. The resulting
                // NullReferenceException is caught below and yields false.
                AreaName0 = xmlRoot.SelectSingleNode(shortNames ? "A0" : "AreaName0").InnerText;
                AreaName1 = xmlRoot.SelectSingleNode(shortNames ? "A1" : "AreaName1").InnerText;
                AreaName2 = xmlRoot.SelectSingleNode(shortNames ? "A2" : "AreaName2").InnerText;
                AreaName3 = xmlRoot.SelectSingleNode(shortNames ? "A3" : "AreaName3").InnerText;
                Zip = xmlRoot.SelectSingleNode(shortNames ? "Z" : "Zip").InnerText;

                // Fields read before a failure stay assigned, so a false result can leave the
                // object partly updated.
                if (!LoadNamePoint(xmlRoot.SelectSingleNode(shortNames ? "C" : "City"), ref City, shortNames))
                {
                    // The short and long tag names must match the names written by ToXML for a
                    // round trip.
                    Logs.Log(Logs.LogLevel.Warning, "Can't parse City localization");
                    return false;
                }
                if (!LoadNamePoint(xmlRoot.SelectSingleNode(shortNames ? "R" : "Road"), ref Road, shortNames))
                {
                    Logs.Log(Logs.LogLevel.Warning, "Can't parse Road localization");
                    return false;
                }
                if (!LoadNamePoint(xmlRoot.SelectSingleNode(shortNames ? "IR" : "InternationalRoad"), ref InternationalRoad, shortNames))
                {
                    Logs.Log(Logs.LogLevel.Warning, "Can't parse InternationalRoad localization");
                    return false;
                }
                if (!LoadNamePoint(xmlRoot.SelectSingleNode(shortNames ? "S" : "Street"), ref Street, shortNames))
                {
                    Logs.Log(Logs.LogLevel.Warning, "Can't parse Street localization");
                    return false;
                }
                if (!LoadNamePoint(xmlRoot.SelectSingleNode(shortNames ? "N" : "Natural"), ref Natural, shortNames))
                {
                    Logs.Log(Logs.LogLevel.Warning, "Can't parse Natural localization");
                    return false;
                }
                // Numer domu jest opcjonalny
                LoadNamePoint(xmlRoot.SelectSingleNode(shortNames ? "H" : "HouseNr"), ref HouseNr, shortNames);

            }
            catch (Exception e)
            {
                // Any parse error is logged and turned into false. No exception reaches the
                // caller.
                Logs.Log(Logs.LogLevel.Error, e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Wczytuje punkt typu nazwa+lokalizajca+odległość. Używana do wczytywnia obiektów takich
        /// jak Road czy City.
        /// </summary>
        /// <param name="node">Węzeł</param>
        /// <param name="namedPoint">Wynikowy obiekt</param>
        /// <param name="shortNames">Krótkie nazwy - SXML</param>
        /// <returns>Prawda jeżeli Pozytywne</returns>
        private bool LoadNamePoint(XmlNode node, ref NamedPoint namedPoint, bool shortNames)
        {
            // A missing node means failure, so the caller decides whether the element is required.
            if (node == null)
                return false;
            // A missing Name child throws here, and the exception propagates to FromXML's catch.
            namedPoint.Name = node.SelectSingleNode(shortNames ? "N" : "Name").InnerText;
            // The length is parsed so that both "." and "," are accepted as the decimal separator.
            if (!UICulture.Sep2Local(node.SelectSingleNode(shortNames ? "FL" : "FoundLength").InnerText, out namedPoint.Lenght))
            {
                Logs.Log(Logs.LogLevel.Warning, "Can't load FoundLength from NamedPoint");
                return false;
            }
            // FoundPoint holds Latitude and Longitude, in the same layout SaveNamedNode writes.
            XmlNode loc = node.SelectSingleNode(shortNames ? "FP" : "FoundPoint");
            // The parsed value is written straight into Position, so the range check in
            // SetPosition is skipped.
            if (!UICulture.Sep2Local(loc.SelectSingleNode(shortNames ? "Lt" : "Latitude").InnerText, out namedPoint.Position.Latitude))
            {
                Logs.Log(Logs.LogLevel.Warning, "Can't load Latitude from NamedPoint");
                return false;
            }
            if (!UICulture.Sep2Local(loc.SelectSingleNode(shortNames ? "Ln" : "Longitude").InnerText, out namedPoint.Position.Longitude))
            {
                Logs.Log(Logs.LogLevel.Warning, "Can't load Longitude from NamedPoint");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Metoda zapewnia zapis bieżącego stanu danych do postaci SXML
        /// </summary>
        /// <param name="outherXml">Wykonaj metodę OuterXml() zamiast InnerXml()</param>
        /// <param name="shortNames">Skrócone nazwy znaczników SXML</param>
        /// <returns>Treść SXML</returns>
        public string ToXML(bool outherXml, bool shortNames)
        {
            // The root element is named ITEM. FromXML reads whatever its first child node is.
            XMLDocSupport doc = new XMLDocSupport("ITEM");
            doc.InitDocument();
            XmlNode xmlRoot = doc.XMLDocument.DocumentElement;

            // The element order here is the layout that FromXML expects to read back by name.
            doc.CreateNode(xmlRoot, XmlNodeType.Element, shortNames ? "A0" : "AreaName0", AreaName0);
            doc.CreateNode(xmlRoot, XmlNodeType.Element, shortNames ? "A1" : "AreaName1", AreaName1);
            doc.CreateNode(xmlRoot, XmlNodeType.Element, shortNames ? "A2" : "AreaName2", AreaName2);
            doc.CreateNode(xmlRoot, XmlNodeType.Element, shortNames ? "A3" : "AreaName3", AreaName3);
            doc.CreateNode(xmlRoot, XmlNodeType.Element, shortNames ? "Z" : "Zip", Zip);

            SaveNamedNode(doc, xmlRoot, shortNames ? "C" : "City", City, shortNames);
            SaveNamedNode(doc, xmlRoot, shortNames ? "R" : "Road", Road, shortNames);
            SaveNamedNode(doc, xmlRoot, shortNames ? "IR" : "InternationalRoad", InternationalRoad, shortNames);
            SaveNamedNode(doc, xmlRoot, shortNames ? "S" : "Street", Street, shortNames);
            SaveNamedNode(doc, xmlRoot, shortNames ? "N" : "Natural", Natural, shortNames);

            // HouseNr is written last, matching its optional read in FromXML.
            SaveNamedNode(doc, xmlRoot, shortNames ? "H" : "HouseNr", HouseNr, shortNames);

            // OuterXml includes the ITEM wrapper. InnerXml returns only the children, which
            // FromXML cannot read as a single root.
            if (outherXml)
                return xmlRoot.OuterXml;
            return xmlRoot.InnerXml;
        }

        /// <summary>
        /// Zapisuje węzeł z nazwą, położeniem i długością.
        /// </summary>
        /// <param name="doc">Obiekt opisujący dokument</param>
        /// <param name="parent">Węzeł nadrzędny</param>
        /// <param name="name">Nazwa węzła</param>
        /// <param name="namedPoint">Obiekt</param>
        /// <param name="shortNames">Skrócone nazwy</param>
        private void SaveNamedNode(XMLDocSupport doc, XmlNode parent, string name, NamedPoint namedPoint,bool shortNames)
        {
            // Each named point is written as Name, FoundLength and FoundPoint with Latitude and
            // Longitude, always in dot-decimal form.
            XmlNode cityNode = doc.CreateNode(parent, XmlNodeType.Element, name);
            doc.CreateNode(cityNode, XmlNodeType.Element, shortNames ? "N" : "Name", namedPoint.Name);
            // Sep2MapCenter turns a comma decimal into a dot, so output does not depend on the
            // current culture.
            doc.CreateNode(cityNode, XmlNodeType.Element, shortNames ? "FL" : "FoundLength", UICulture.Sep2MapCenter(namedPoint.Lenght));
            XmlNode locNode = doc.CreateNode(cityNode, XmlNodeType.Element, shortNames ? "FP" : "FoundPoint");
            doc.CreateNode(locNode, XmlNodeType.Element, shortNames ? "Lt" : "Latitude", UICulture.Sep2MapCenter(namedPoint.Position.Latitude));
            doc.CreateNode(locNode, XmlNodeType.Element, shortNames ? "Ln" : "Longitude", UICulture.Sep2MapCenter(namedPoint.Position.Longitude));
        }

    }
}
