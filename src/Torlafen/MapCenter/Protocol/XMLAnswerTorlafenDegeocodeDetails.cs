/*
 * Holds the detailed point descriptions of a degeocoding answer, which are read from and written
 * to /Results after the base content.
 */
using Torlafen.Utils;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLAnswerTorlafenDegeocodeDetails : XMLContent
    {
        private XMLPointDescriptionDetailArray mPointsDesc = new XMLPointDescriptionDetailArray("/Results");

        public XMLAnswerTorlafenDegeocodeDetails()
            : base("TorlafenDegeocodeDetails", QueryType.TorlafenDegeocodeDetails, false)
        {
            
        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            // Load returns false if either the base content or the /Results array cannot be read.
            if (!mPointsDesc.Load(doc))
                return false;

            return true;
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);
            mPointsDesc.Save(doc);
        }

        /// <summary>
        /// The setter replaces the array object that Load and Save use.
        /// </summary>
        public XMLPointDescriptionDetailArray PointsDescription
        {
            get
            {
                return mPointsDesc;
            }
            set
            {
                mPointsDesc = value;
            }
        }
    }
}
