namespace Torlafen.CommonComp.TreeControls
{
    /// <summary>An object shown in a grouped tree: a vehicle, worker or organisation unit.</summary>
    public interface ITreeObject
    {
        int Id { get; }

        /// <summary>Id of the group (owner) the object sits in; null at the top level.</summary>
        int? PatentId { get; }

        string DisplayName { get; }

        bool Archived { get; }
    }
}
