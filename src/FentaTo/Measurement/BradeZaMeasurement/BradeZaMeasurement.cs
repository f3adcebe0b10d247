using System;
using System.Collections.Generic;

namespace FentaTo.Measurement.BradeZaMeasurement
{
    /// <summary>
    /// Statyczne œrodowisku BradeZa nazwy definicji zdarzeñ s¹ zdefiniowane w ramach poszczególnych sekcji ModuleCategory
    /// </summary>
    public static class BradeZaMeasurement
    {
        /// <summary>
        /// Wersja programu
        /// </summary>
        const string Version = "1"; //"v" -> "&v=1"
        /// <summary>
        /// Application name sent as "an" on every hit.
        /// </summary>
        const string AppName = "BradeZa";
        /// <summary>
        /// Identyfikator produktu - dla produkcji/dysty
        /// </summary>
        const string TID = "UA-00000000-0";//prod
        /// <summary>
        /// Identyfikator produktu - do testowania
        /// </summary>
        const string DebugTID = "UA-00000000-0";//test
        /// <summary>
        /// Nazwa domyœlnego u¿ytkownika anonimowego
        /// </summary>
        const string DefaultUser = "AnonymousUser";

        /// <summary>
        /// Null until Initialize runs; until then every Pick call does nothing.
        /// </summary>
        private static MeasureTrackConfig Config;
        /// <summary>
        /// Ustawienie aktualnej strony przegl¹darki u¿ywane we wszystkich wywo³aniach funkcji u¿ytkowników (zmiana ustawiana za pomoc¹ Page.PickPage)
        /// </summary>
        private static string CurrentPage = "";

        /// <summary>
        /// Ustawia bie¿¹cy program (BradeZa) oraz zapisuje informacje o œrodowisku wystêpuj¹cym w momencie wywo³ania (znaczenie ka¿dego elementu zumieszczono przy ka¿dym z parametrów). Funkcja wywo³ywana raz po uruchomieniu aplikacji BradeZa.
        /// </summary>
        /// <param name="cid">Unikatowy identyfikator u¿ytkownika w ramach BradeZa</param>
        /// <param name="appVersion">Wersja aplikacji (dystrybucji) jednoznacznie wskazuj¹ca nazwê wewnêtrznego numeru kompilacji</param>
        /// <param name="userAgent">przegl¹darka (wersja dystrybucji)</param>
        /// <param name="lang">kontekst jêzykowy u¿ytkownika (ustawienia przegl¹darki)</param>
        /// <param name="debug">enable debug mode for testing purpose</param>
        public static void Initialize(string cid, string appVersion, string userAgent, string lang, bool debug = false)
        {
            //Nadanie wartoœci parametrom aplikacji stron pomiaru
            Config = new MeasureTrackConfig(Version, debug ? DebugTID : TID, cid,
                DefaultUser, AppName, appVersion, userAgent, lang);
            FentaTo.Log.Logs.Log(Log.Logs.LogLevel.Trace, "BradeZaMeasurement cid={0}, ver={1}, uAgent={2}, lang={3}", cid, appVersion, userAgent, lang);
        }

        /// <summary>
        /// Sets current user. If we know the user, because he is sending data to our tool, a user id could be populated by calling this method, 
        /// or we might call it later when user data is available.
        /// </summary>
        /// <param name="uid"></param>
        public static void SetCurrentUser(string uid)
        {
            // Calls made before Initialize are ignored rather than stored.
            if (Config != null) Config.Uid = uid;
        }

        private static void PickMeasure(MeasurementElement element)
        {
            // Elements are only passed on once Initialize has run.
            if (Config == null) return;

            MeasurementSender.getInstance().PickMeasure(element);
        }

        /// <summary>
        /// Zdarzenia
        /// </summary>
        public static class Event
        {
            private static void PickEvent(string category, string action, string label = "",
                                            int? eventValue = null, string sessionControl = null, bool? nonInteractionHit = null)
            {
                // The current page is captured now, so a later PickPage does not change events
                // already built.
                if (Config != null) PickMeasure(new MeasurementEventElement(Config, category, action, label, CurrentPage, eventValue, sessionControl, nonInteractionHit));
            }

            /// <summary>
            /// Kategoria zdarzeń związanych z akcjami w menu Status
            /// </summary>
            public static class StatusCategory
            {
                const string CategoryName = "Status";

                /// <summary>
                /// Akcja z menu Status
                /// </summary>
                /// <param name="action">dana akcja</param>
                /// <param name="label">dodatkowe informacje (opcjonalny)</param>
                public static void PickStatusCategoryEvent(string action, string label = "")
                {
                    PickEvent(CategoryName, action, label);
                }
            }

            /// <summary>
            /// Kategoria zdarzeñ związanych z akcjami w raportach
            /// </summary>
            public static class ReportCategory
            {
                const string CategoryName = "Raport";

                /// <summary>
                /// Akcja w raporcie
                /// </summary>
                /// <param name="reportName">nazwa raportu</param>
                /// <param name="action">dana akcja</param>
                /// <param name="label">dodatkowe informacje (opcjonalny)</param>
                public static void PickReportCategoryEvent(string reportName, string action, string label = "")
                {
                    // Report name and action share one action string, e.g. "Sprzedaz - Wydruk".
                    string actionName = reportName + " - " + action;

                    PickEvent(CategoryName, actionName, label);
                }

                public static void PickGenerateAction(string reportName, Dictionary<string, string> filters, string label = "")
                {
                    // The generate event is sent first, then one "Filtr" event per filter with the
                    // key as action and the value as label.
                    PickReportCategoryEvent(reportName, "Generowanie", label);
                    PickFilters(filters);
                }
                private static void PickFilters(Dictionary<string, string> filters)
                {
                    string category = "Filtr";
                    // A null filters dictionary throws after the generate event has already been
                    // passed on.
                    foreach (KeyValuePair<string, string> filter in filters)
                    {
                        PickEvent(category, filter.Key, filter.Value);
                    }
                }

                public static void PickPrintPreviewAction(string reportName, string label = "")
                {
                    PickReportCategoryEvent(reportName, "Podgląd wydruku", label);
                }

                public static void PickPrintAction(string reportName, string label = "")
                {
                    PickReportCategoryEvent(reportName, "Wydruk", label);
                }

                public static void PickEmailAction(string reportName, string label = "")
                {
                    PickReportCategoryEvent(reportName, "Wysyłanie raportu na email", label);
                }

                public static void PickExportAction(string reportName, string fileType)
                {
                    PickReportCategoryEvent(reportName, "Export", fileType);
                }

            }

            /// <summary>
            /// Kategoria zdarzeñ związanych z akcjami na mapie
            /// </summary>
            public static class MapCategory
            {
                const string CategoryName = "Mapa";

                /// <summary>
                /// Akcja związana z mapą
                /// </summary>
                /// <param name="action">dana akcja</param>
                /// <param name="label">dodatkowe informacje (opcjonalny)</param>
                public static void PickMapCategoryEvent(string action, string label = "")
                {
                    PickEvent(CategoryName, action, label);
                }

                /// <summary>
                /// Otwarcie mapy o danym typie
                /// </summary>
                /// <param name="mapType">typ mapy</param>
                public static void PickMapOpenedAction(string mapType)
                {
                    PickMapCategoryEvent("Wyswietlenie mapy", mapType);
                }
            }

            /// <summary>
            /// Kategoria zdarzeñ związanych z akcjami w słownikach
            /// </summary>
            public static class DictionariesCategory
            {
                const string CategoryName = "Słownik";

                /// <summary>
                /// Akcja w słowniku
                /// </summary>
                /// <param name="action">dana akcja</param>
                /// <param name="label">dodatkowe informacje</param>
                public static void PickDictionaryCategoryEvent(string action, string label)
                {
                    PickEvent(CategoryName, action, label);
                }

                /// <summary>
                /// Dodanie elementu w słowniku
                /// </summary>
                /// <param name="dictName">nazwa słownika</param>
                /// <param name="addedElement">oznaczenie dodanego elementu</param>
                public static void PickAddAction(string dictName, string addedElement)
                {
                    PickDictionaryCategoryEvent(dictName + " - Dodanie", addedElement);
                }

                /// <summary>
                /// Edycja elementu w słowniku
                /// </summary>
                /// <param name="dictName">nazwa słownika</param>
                /// <param name="edditedElement">oznaczenie edytowanego elementu</param>
                public static void PickEditAction(string dictName, string edditedElement)
                {
                    PickDictionaryCategoryEvent(dictName + " - Edycja", edditedElement);
                }

                /// <summary>
                /// Usunięcie elementu w słowniku
                /// </summary>
                /// <param name="dictName">nazwa słownika</param>
                /// <param name="deletedElement">oznaczenie usuniętego elementu</param>
                public static void PickDeleteAction(string dictName, string deletedElement)
                {
                    PickDictionaryCategoryEvent(dictName + " - Usunięcie", deletedElement);
                }
            }

            /// <summary>
            /// Kategoria zdarzeñ związanych z akcjami w kartotekach
            /// </summary>
            public static class CardFilesCategory
            {
                const string CategoryName = "Kartoteki";

                /// <summary>
                /// Akcja w kartotece
                /// </summary>
                /// <param name="action">dana akcja</param>
                /// <param name="label">dodatkowe informacje</param>
                public static void PickCardFilesCategoryEvent(string action, string label = "")
                {
                    PickEvent(CategoryName, action, label);
                }

                /// <summary>
                /// Dodanie obiektu w kartotece
                /// </summary>
                /// <param name="cardFilesType">nazwa kartoteki</param>
                public static void PickAddObjectAction(string cardFilesType)
                {
                    // The empty label means no "el" parameter is sent.
                    PickCardFilesCategoryEvent(cardFilesType + " - Dodanie obiektu", "");
                }

                /// <summary>
                /// Edycja obiektu w kartotece
                /// </summary>
                /// <param name="cardFilesType">nazwa kartoteki</param>
                public static void PickEditObjectAction(string cardFilesType)
                {
                    PickCardFilesCategoryEvent(cardFilesType + " - Edycja obiektu", "");
                }

                /// <summary>
                /// Usunięcie obiektu w kartotece
                /// </summary>
                /// <param name="cardFilesType">nazwa kartoteki</param>
                public static void PickDeleteObjectAction(string cardFilesType)
                {
                    PickCardFilesCategoryEvent(cardFilesType + " - Usunięcie obiektu", "");
                }

                /// <summary>
                /// Przeniesienie obiektu do archiwum w kartotece
                /// </summary>
                /// <param name="cardFilesType">nazwa kartoteki</param>
                public static void PickArchiveObjectAction(string cardFilesType)
                {
                    PickCardFilesCategoryEvent(cardFilesType + " - Przeniesienie obiektu do archiwum", "");
                }

                /// <summary>
                /// Przeszukanie kartoteki
                /// </summary>
                /// <param name="cardFilesType">nazwa kartoteki</param>
                /// <param name="searchText">szukany ciąg znaków</param>
                public static void PickSearchAction(string cardFilesType, string searchText)
                {
                    // The search text is sent unchanged as the label.
                    PickCardFilesCategoryEvent(cardFilesType + " - Wyszukiwanie", searchText);  //akcja z kategorii Kartoteki z opisem nazwa kartoteki – Wyszukiwanie oraz etykietą słowa kluczowe
                }

            }

            /// <summary>
            /// Kategoria zdarzeñ związanych z akcjami w modułach pomocniczych
            /// </summary>
            public static class HelpCategory
            {
                const string CategoryName = "Pomoc";

                /// <summary>
                /// Akcja w kategorii pomoc
                /// </summary>
                /// <param name="action">dana akcja</param>
                /// <param name="label">dodatkowe informacje</param>
                public static void PickHelpCategoryEvent(string action, string label = "")
                {
                    PickEvent(CategoryName, action, label);
                }

                /// <summary>
                /// Pobranie pomocy
                /// </summary>
                public static void PickShowHelpAction()
                {
                    PickHelpCategoryEvent("Wyświetlenie pomocy", "");
                }

                /// <summary>
                /// Sprawdzenie aktualizacji
                /// </summary>
                public static void PickCheckUpdateAction()
                {
                    PickHelpCategoryEvent("Sprawdzenie dostępności aktualizacji", "");
                }

                /// <summary>
                /// Pobranie historii wersji
                /// </summary>
                public static void PickVersionHistoryAction()
                {
                    PickHelpCategoryEvent("Wyswietlenie historii wersji", "");
                }
            }

            /// <summary>
            /// Kategoria zdarzeñ związanych z pozosta³ymi modułami aplikacji
            /// </summary>
            public static class OtherCategory
            {
                const string CategoryName = "Inne";

                /// <summary>
                /// Akcja w kategorii inne
                /// </summary>
                /// <param name="action">dana akcja</param>
                /// <param name="label">dodatkowe informacje</param>
                public static void PickOtherCategoryEvent(string action, string label = "")
                {
                    PickEvent(CategoryName, action, label);
                }

                /// <summary>
                /// Zalogowanie uøytkownika
                /// </summary>
                /// <param name="label">static label</param>
                public static void PickLoginAction(string label = "")
                {
                    PickOtherCategoryEvent("Logowanie", label);  //akcja z kategorii "Inne – og³oszona jako – logowanie" z etykietą będącą dowolnym stałym (niesozlanym) ciągiem znaków
                }

                /// <summary>
                /// Wylogowanie z programu
                /// </summary>
                /// <param name="label">static label</param>
                public static void PickLogoutAction(string label = "")
                {
                    PickOtherCategoryEvent("Wylogowanie", label);
                }

                /// <summary>
                /// Zmiana hasla logowania
                /// </summary>
                /// <param name="label">static label</param>
                public static void PickPasswordChangeAction(string label = "")
                {
                    PickOtherCategoryEvent("Zmiana hasła", label);
                }

                /// <summary>
                /// Wyświetlenie okna oceny programu
                /// </summary>
                public static void ShowAppRatingAction(string label = "")
                {
                    PickOtherCategoryEvent("Wyświetlenie okna oceny", label);
                }

                /// <summary>
                /// Anulowanie (wyciszenie) goszenia o ocene
                /// </summary>
                public static void CancelAppRatingAction(string label = "")
                {
                    PickOtherCategoryEvent("Anulowanie oceny aplikacji", label);
                }
            }

        }

        /// <summary>
        /// Wirtualna prezentacja strony
        /// </summary>
        public static class Page
        {
            /// <summary>
            /// Otwarcie okna z program BradeZa
            /// </summary>
            /// <param name="path">œcie¿ka otworzonej formy (tworzona według wzorca: Application.FormActivity)</param>
            /// <param name="title">tytu³ wyœwietlanej formy</param>
            /// <param name="pageLoadTime">opcjonalnie mo¿na podaæ czas za³adowania strony w milisekundach (liczba ca³kowita dodatnia)</param>
            public static void PickPage(string path, string title, int? pageLoadTime = null)
            {
                // The page measure goes out with the previous CurrentPage context, and only then
                // is CurrentPage updated; the path is stored even before Initialize.
                if (Config != null) PickMeasure(new MeasurementPageElement(Config, path, title, pageLoadTime));
                CurrentPage = path;
            }
        }

        /// <summary>
        /// Prezentacja ekranów
        /// </summary>
        public static class Screen
        {
            /// <summary>
            /// Funkcja przesy³aj¹ca na serwer parametry ekranu u¿ytkownika (rozmiary ekranu i okna przegl¹darki)
            /// </summary>
            /// <param name="screenWidth">Szerokoœæ ekranu  wyra¿ona w px zaokr¹glona do liczby ca³kowitej</param>
            /// <param name="screenHeight">Wysokoœæ ekranu  wyra¿ona w px zaokr¹glona do liczby ca³kowitej</param>
            /// <param name="viewportWidth">Szerokoœæ okna przegl¹darki wyra¿ona w px zaokr¹glona do liczby ca³kowitej</param>
            /// <param name="viewportHeight">Wysokoœæ okna przegl¹darki  wyra¿ona w px zaokr¹glona do liczby ca³kowitej</param>
            public static void PickScreen(string name, int screenWidth, int screenHeight, int viewportWidth, int viewportHeight)
            {
                // Pixel sizes become "WIDTHxHEIGHT", e.g. 1920 and 1080 give "1920x1080".
                string screenResolution = string.Format("{0}x{1}", screenWidth, screenHeight);  //“{Szerokoœæ_ekranu}x{wysokoœæ_ekranu}”
                string viewportSize = string.Format("{0}x{1}", viewportWidth, viewportHeight);//“{szerokoœæ_okna_przegl¹darki}x{wysokoœæ_okna_przegl¹darki}”
                PickScreen(name, screenResolution, viewportSize);
            }

            /// <summary>
            /// Funkcja przesy³aj¹ca na serwer parametry ekranu u¿ytkownika (rozmiary ekranu i okna przegl¹darki)
            /// </summary>
            /// <param name="name">nazwa ekranu lub logiczny blok zawartoœci</param>
            /// <param name="screenResolution">{Szerokoœæ_ekranu}x{wysokoœæ_ekranu}</param>
            /// <param name="viewportSize">{szerokoœæ_okna_przegl¹darki}x{wysokoœæ_okna_przegl¹darki}</param>
            public static void PickScreen(string name, string screenResolution, string viewportSize)
            {
                if (Config != null) PickMeasure(new MeasurementScreenElement(Config, name, screenResolution, viewportSize, CurrentPage));
            }
        }

        /// <summary>
        /// This nested class hides System.Exception inside BradeZaMeasurement, so code there must
        /// name the system type in full.
        /// </summary>
        public static class Exception
        {
            /// <summary>
            /// Funkcja wywo³uj¹ca wyl¹dowanie b³edu aplikacji
            /// </summary>
            /// <param name="description">Opis wystêpuj¹cego wyj¹tku</param>
            /// <param name="isFatal">Flaga czy wyj¹tek jest krytyczny</param>
            public static void PickException(string description, bool isFatal)
            {
                if (Config != null) PickMeasure(new MeasurementExceptionElement(Config, description, CurrentPage, isFatal));
            }
        }

        /// <summary>
        /// G³ównie wykorzystywane do pomiaru czasów odpowiedzi b¹dŸ czasów ³adowania strony klienta.
        /// </summary>
        public static class UserTiming
        {
            /// <summary>
            /// Funkcja przesy³aj¹ca na serwer parametry czasu działania strony
            /// </summary>
            /// <param name="category">Nazwa kategorii programu przechowuj¹cej czasy odpowiedzi badanych operacji lub b³ędów</param>
            /// <param name="variable">Nazwa zmiennej przechowujícej badan¹ wartosæ (czas odpi wi lub blęd)</param>
            /// <param name="time">Warotociæ czasu miliskundowego</param>
            /// <param name="label">Dodatkowe informacje o zmiennej srt</param>
            /// <param name="serverResponseTime">Warotocæ czasu miliskundowego czasu odpowiedzi serwera</param>
            public static void PickUserTiming(string category, string variable, int time, string label = "", int? serverResponseTime = null)
            {
                // Time is in milliseconds; serverResponseTime is sent only when given.
                if (Config != null) PickMeasure(new MeasurementTimingElement(Config, category, variable, time, label, serverResponseTime));
            }
        }
    }
}
