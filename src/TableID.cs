namespace FTM.Data.DB
{
    /// <summary>
    /// Do not change order of IDs or add new IDs in the middle!
    /// </summary>
    // Do not change order of IDs or add new IDs in the middle!
    public enum TableID
    {
        /// <summary>
        /// Assertion
        /// </summary>
        Assertion = 0,

        /// <summary>
        /// ChildRelationship
        /// </summary>
        ChildRelationship,

        /// <summary>
        /// Fact
        /// </summary>
        Fact,

        /// <summary>
        /// FactType
        /// </summary>
        FactType,

        /// <summary>
        /// Note
        /// </summary>
        Note,

        /// <summary>
        /// What is being changed?  It may not be a person that is changed
        /// </summary>
        Person,

        /// <summary>
        /// Place
        /// </summary>
        Place,

        /// <summary>
        /// Relationship
        /// </summary>
        Relationship,

        /// <summary>
        /// Setting
        /// </summary>
        Setting,

        /// <summary>
        /// Task
        /// </summary>
        Task,

        /// <summary>
        /// MasterSource
        /// </summary>
        MasterSource,

        /// <summary>
        /// Category
        /// </summary>
        Category,

        /// <summary>
        /// Repository
        /// </summary>
        Repository,

        /// <summary>
        /// MediaFile
        /// </summary>
        MediaFile,

        /// <summary>
        /// MediaLink
        /// </summary>
        MediaLink,

        /// <summary>
        /// CategoryMediaFileRel
        /// </summary>
        FileCategoryRel,

        /// <summary>
        /// Source
        /// </summary>
        Source,

        /// <summary>
        /// SourceLink
        /// </summary>
        SourceLink,

        /// <summary>
        /// TaskCategory
        /// </summary>
        TaskCategory,

        /// <summary>
        /// TaskCategoryRel
        /// </summary>
        TaskCategoryRel,

        /// <summary>
        /// Name type needed for attributing to PUBLICATION records
        /// </summary>
        History,

        /// <summary>
        /// Representative bulk document in any form
        /// </summary>
        Publication,

        /// <summary>
        /// Connection between History and PUBLICATION records
        /// </summary>
        HistoryList,

        /// <summary>
        /// Deleted records from Source/MasterSource but ID referrers not updated
        /// </summary>
        Deleted,

        /// <summary>
        /// Records we cache (don't save) to tweeak performance
        /// </summary>
        Cache,

        /// <summary>
        /// Web link handling
        /// </summary>
        WebLink,

        /// <summary>
        /// Tag
        /// </summary>
        Tag,

        /// <summary>
        /// TagLink
        /// </summary>
        TagLink,

        /// <summary>
        /// MediaFileBookmark
        /// </summary>
        MediaFileBookmark,
        
        /// <summary>
        /// SettingURLBookmark
        /// </summary>
        SettingURLBookmark,

        /// <summary>
        /// PersonExternal
        /// </summary>
        PersonExternal,

        /// <summary>
        /// ChangeMacroCommand
        /// </summary>
        ChangeMacroCommand,

        /// <summary>
        /// ChangeCommand
        /// </summary>
        ChangeCommand,

        /// <summary>
        /// Dynamic Filter
        /// </summary>
        DynamicFilter,

        /// <summary>
        /// Dynamic Filter Item
        /// </summary>
        DynamicFilterItem,

        /// <summary>
        /// Watermark is flag to determine the object is processed/new
        /// </summary>
        Watermark,

        /// <summary>
        /// DNA Match
        /// </summary>
        DnaMatch,

        /// <summary>
        /// Set of changes required to display Compact changes for undo
        /// </summary>
        CompactChangesForUndo,

        /// <summary>
        /// Original Media file for transformations (rotation, nightmode)
        /// </summary>
        MediaFileOriginal,

        /// <summary>
        /// Sticky notes
        /// </summary>
        StickyNotes,

        /// <summary>
        /// Used for array iteration
        /// </summary>
        Max
    }
}
