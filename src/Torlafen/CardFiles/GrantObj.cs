/*
 * Pairs a numeric access-object value with a display name, and that name is what the object shows
 * as text. The name is either passed in directly or derived from the value by GetName, which looks
 * up one localizer key per EGrantObjType member. The lookup runs once, inside the constructor, so
 * Name keeps the text of the language active at that moment. Values without a matching case get an
 * empty name.
 */
using System;
using Torlafen.LangTools;
using Torlafen.Kernel;

namespace Torlafen.CardFiles
{
    class GrantObj
    {
        /// <summary>Имя объекта доступа для отображения</summary>
        public string Name;
        /// <summary>Значение объекта доступа</summary>
        public UInt32 Value;

        /// <summary>Конструктор типа доступа</summary>
        /// <param name="name">Имя типа доступа</param>
        /// <param name="value">Величина типа доступа</param>
        public GrantObj( string name, UInt32 value )
        {
            // The name is stored as given and is not checked against the value, so the two may
            // disagree.
            Name = name;
            Value = value;
        }

        /// <summary>Конструктор типа доступа</summary>
        /// <param name="value">Величина типа доступа</param>
        public GrantObj( UInt32 value )
        {
            // Casting a UInt32 to the enum does not validate it, so any number is accepted. A
            // number outside the handled members produces an empty Name, while Value still keeps
            // the number.
            Name = GetName( (EGrantObjType) value );
            Value = value;
        }

        /// <summary>Конструктор типа доступа</summary>
        /// <param name="value">Величина типа доступа</param>
        public GrantObj( EGrantObjType value )
        {
            Name = GetName( value );
            // Value always holds the enum's underlying number, so the three constructors store
            // comparable values.
            Value = (UInt32) value;
        }

        /// <summary>Получить строковое значение для отображения</summary>
        /// <returns>Строковое значение объекта</returns>
        public override string ToString()
        {
            // Anything that formats this object as text gets the stored localized name instead of
            // the type name.
            return Name;
        }

        /// <summary>Получить имя объекта доступа по его величине</summary>
        /// <param name="grant">Значение объекта доступа</param>
        /// <returns>Имя объекта доступа для отображения</returns>
        public static string GetName( EGrantObjType grant )
        {
            // Each handled member maps to its own "Common.EGrantType…" key in LC.Localizer.
            switch ( grant )
            {
                case EGrantObjType.Admin:
                    return LC.Localizer[ "Common.EGrantTypeAdmin" ];
                case EGrantObjType.Analysis:
                    return LC.Localizer[ "Common.EGrantTypeAnalysis" ];
                case EGrantObjType.CardFiles:
                    return LC.Localizer[ "Common.EGrantTypeCardfiles" ];
                case EGrantObjType.Configs:
                    return LC.Localizer[ "Common.EGrantTypeConfigs" ];
                case EGrantObjType.Devices:
                    return LC.Localizer[ "Common.EGrantTypeDevices" ];
                case EGrantObjType.Kernel:
                    return LC.Localizer[ "Common.EGrantTypeKernel" ];
                case EGrantObjType.Maps:
                    return LC.Localizer[ "Common.EGrantTypeMaps" ];
                case EGrantObjType.Reports:
                    return LC.Localizer[ "Common.EGrantTypeReports" ];
                case EGrantObjType.Services:
                    return LC.Localizer[ "Common.EGrantTypeServices" ];
                case EGrantObjType.Status:
                    return LC.Localizer[ "Common.EGrantTypeStatus" ];
                case EGrantObjType.RoutePlan:
                    return LC.Localizer[ "Common.EGrantTypeRoutePlan" ];
                case EGrantObjType.ServerAdmin:
                    return LC.Localizer[ "Common.EGrantTypeServerAdmin" ];
                case EGrantObjType.Alarms:
                    return LC.Localizer[ "Common.EGrantTypeAlarms" ];
                case EGrantObjType.DynamicDrive:
                    return LC.Localizer[ "Common.EGrantTypeDynamicDrive" ];
                case EGrantObjType.Statistics:
                    return LC.Localizer[ "Common.EGrantTypeStatistics" ];
                case EGrantObjType.RoadCard:
                    return LC.Localizer[ "Common.EGrantTypeRoadCard" ];
            }
            // Unmatched values fall through to an empty string rather than an exception.
            return "";
        }
    }
}
