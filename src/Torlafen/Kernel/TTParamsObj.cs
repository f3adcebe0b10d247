using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Utils;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Base of the report parameters that take vehicles by tag: either all the selected vehicles
    /// (AllCars) or only those carrying one of the checked vehicle tags (TagsList, names in
    /// TagsNames for the report header).
    /// </summary>
    public class TTParamsObj
    {
        private bool mAllCars = true;
        private List<int> mTagsList = new List<int>();
        private string mTagsNames = "";

        public TTParamsObj()
        {
        }

        /// <summary>The tag list is copied.</summary>
        public TTParamsObj(TTParamsObj obj)
        {
            mAllCars = obj.mAllCars;
            mTagsList = new List<int>(obj.mTagsList ?? new List<int>());
            mTagsNames = obj.mTagsNames;
        }

        public bool AllCars
        {
            get { return mAllCars; }
            set { mAllCars = value; }
        }

        public List<int> TagsList
        {
            get { return mTagsList; }
            set { mTagsList = value ?? new List<int>(); }
        }

        public string TagsNames
        {
            get { return mTagsNames; }
            set { mTagsNames = value ?? ""; }
        }

        /// <summary>
        /// The vehicles of moList (moListStr is the same list as text) that the report takes: all
        /// of them with AllCars, else those carrying one of the checked tags, in moList's order.
        /// </summary>
        public List<int> GetLstMOsFromCarTags(List<int> moList, string moListStr)
        {
            if (moList == null)
                return null;
            if (mAllCars)
                return new List<int>(moList);

            List<int> tagged = GetTaggedVehicles();
            return moList.Where(id => tagged.Contains(id)).ToList();
        }

        /// <summary>All vehicles carrying one of the checked tags, as a comma list.</summary>
        public string GetMOsFromCarTags()
        {
            return AGS.IntListToStr(GetTaggedVehicles());
        }

        private List<int> GetTaggedVehicles()
        {
            using (VehicleTags tags = new VehicleTags())
            {
                tags.Refresh();
                return tags.GetObjects(mTagsList);
            }
        }

        /// <summary>Writes the tag selection into the report's parameter document.</summary>
        public virtual void SerializeTTParamsObj(XMLDocSupport doc)
        {
            doc.PutValue("/AllCars", mAllCars);
            doc.PutValue("/TagsList", AGS.IntListToStr(mTagsList));
            doc.PutValue("/TagsNames", mTagsNames);
        }

        /// <summary>
        /// Reads the tag selection back; parameters saved without it take all vehicles.
        /// </summary>
        public virtual void DeserializeTTParamsObj(XMLDocSupport doc)
        {
            mAllCars = doc.GetValue("/AllCars", true);
            mTagsList = AGS.ParseIntegerCommaString(doc.GetValue("/TagsList", "")).ToList();
            mTagsNames = doc.GetValue("/TagsNames", "");
        }

        /// <summary>The number in text, or null when it is not one.</summary>
        public static int? ConvertToMyInt(string text)
        {
            int value;
            if (int.TryParse((text ?? "").Trim(), out value))
                return value;
            return null;
        }
    }
}
