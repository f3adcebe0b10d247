using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerRouteOptimizer
	/// </summary>
	public class XMLAnswerRouteOptimizerSimpleOptimizeRoute : XMLContent
	{
		private XMLOptimizedSequence mSequence = new XMLOptimizedSequence("/CyclePoints");
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerRouteOptimizerSimpleOptimizeRoute()
			: base( "RouteOptimizerSimpleOptimizeRoute", QueryType.RouteOptimizerSimpleOptimizeRoute, false )
		{
		}

		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			// The sequence under /CyclePoints is the only content past the base; a failed base
			// stops the load before it is read.
			if( !base.Load( doc ) )                return false;
            if( !mSequence.Load( doc ) )            return false;
			return true;
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save( Torlafen.Utils.XMLDocSupport doc )
		{
			base.Save( doc );
			mSequence.Save( doc );
		}

        /// <summary>
        /// Optimized sequence returned by the route optimizer
        /// </summary>
        public XMLOptimizedSequence Sequence
        {
            get{ return mSequence; }
            set{ mSequence = value; }
        }
	}
}
