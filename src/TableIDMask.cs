using System;

namespace FTM.Data.DB
{
    /// <summary>
    /// Identifies a table and can be used to mask table ids.  It is guaranteed to be a unique ID
    /// </summary>
    [Flags]
    public enum TableIDMask : Int64
    {
        /// <summary>
        /// Empty mask
        /// </summary>
        None = 0,

        /// <summary>
        /// ChildRelationship
        /// </summary>
        ChildRelationship = 1L << (Int32)TableID.ChildRelationship,

        /// <summary>
        /// Fact
        /// </summary>
        Fact = 1L << (Int32)TableID.Fact,

        /// <summary>
        /// FactType
        /// </summary>
        FactType = 1L << (Int32)TableID.FactType,

        /// <summary>
        /// Note
        /// </summary>
        Note = 1L << (Int32)TableID.Note,

        /// <summary>
        /// Person
        /// </summary>
        Person = 1L << (Int32)TableID.Person,

        /// <summary>
        /// Place
        /// </summary>
        Place = 1L << (Int32)TableID.Place,

        /// <summary>
        /// Relationship
        /// </summary>
        Relationship = 1L << (Int32)TableID.Relationship,

        /// <summary>
        /// Setting
        /// </summary>
        Setting = 1L << (Int32)TableID.Setting,

        /// <summary>
        /// Task
        /// </summary>
        Task = 1L << (Int32)TableID.Task,

        /// <summary>
        /// MasterSource
        /// </summary>
        MasterSource = 1L << (Int32)TableID.MasterSource,

        /// <summary>
        /// Category
        /// </summary>
        Category = 1L << (Int32)TableID.Category,

        /// <summary>
        /// Repository
        /// </summary>
        Repository = 1L << (Int32)TableID.Repository,

        /// <summary>
        /// MediaFile
        /// </summary>
        MediaFile = 1L << (Int32)TableID.MediaFile,

        /// <summary>
        /// MediaLink
        /// </summary>
        MediaLink = 1L << (Int32)TableID.MediaLink,

        /// <summary>
        /// FileCategoryRel
        /// </summary>
        FileCategoryRel = 1L << (Int32)TableID.FileCategoryRel,

        /// <summary>
        /// Source
        /// </summary>
        Source = 1L << (Int32)TableID.Source,

        /// <summary>
        /// SourceLink
        /// </summary>
        SourceLink = 1L << (Int32)TableID.SourceLink,

        /// <summary>
        /// TaskCategory
        /// </summary>
        TaskCategory = 1L << (Int32)TableID.TaskCategory,

        /// <summary>
        /// TaskCategoryRel
        /// </summary>
        TaskCategoryRel = 1L << (Int32)TableID.TaskCategoryRel,

        /// <summary>
        /// Name History
        /// </summary>
        History = 1L << (Int32)TableID.History,

        /// <summary>
        /// Publication
        /// </summary>
        Publication = 1L << (Int32)TableID.Publication,
        
        /// <summary>
        /// HistoryList
        /// </summary>
        HistoryList = 1L << (Int32)TableID.HistoryList,

        /// <summary>
        /// Deleted record pending for delete
        /// </summary>
        Deleted = 1L << (Int32)TableID.Deleted,
        
        /// <summary>
        /// Internal caching table/violation
        /// </summary>
        Cache = 1L << (Int32)TableID.Cache,

        /// <summary>
        /// Web link handling
        /// </summary>
        WebLink = 1L << (Int32)TableID.WebLink,

        /// <summary>
        /// Tag
        /// </summary>
        Tag = 1L << (Int32)TableID.Tag,

        /// <summary>
        /// TagLink
        /// </summary>
        TagLink = 1L << (Int32)TableID.TagLink,

        /// <summary>
        /// MediaFileBookmark
        /// </summary>
        MediaFileBookmark = 1L << (Int32)TableID.MediaFileBookmark,
        
        /// <summary>
        /// SettingURLBookmark
        /// </summary>
        SettingURLBookmark = 1L << (Int32)TableID.SettingURLBookmark,

        /// <summary>
        /// PersonExternal
        /// </summary>
        PersonExternal = 1L << (Int32)TableID.PersonExternal,

        /// <summary>
        /// ChangeMacroCommand
        /// </summary>
        ChangeMacroCommand = 1L << (Int32)TableID.ChangeMacroCommand,

        /// <summary>
        /// ChangeCommand
        /// </summary>
        ChangeCommand = 1L << (Int32)TableID.ChangeCommand,

        /// <summary>
        /// DynamicFilter
        /// </summary>
        DynamicFilter = 1L << (Int32)TableID.DynamicFilter,

        /// <summary>
        /// DynamicFilterItem
        /// </summary>
        DynamicFilterItem = 1L << (Int32)TableID.DynamicFilterItem,

        /// <summary>
        /// Watermark is flag to determine the object is processed/new
        /// </summary>
        Watermark = 1L << (Int32)TableID.Watermark,

        /// <summary>
        /// DNA Match
        /// </summary>
        DnaMatch = 1L << (Int32)TableID.DnaMatch,

        /// <summary>
        /// CompactChangesForUndo
        /// </summary>
        CompactChangesForUndo = 1L << (Int32)TableID.CompactChangesForUndo,

        /// <summary>
        /// MediaFileOriginal
        /// </summary>
        MediaFileOriginal = 1L << (Int32)TableID.MediaFileOriginal,

        /// <summary>
        /// StickyNotes
        /// </summary>
        StickyNotes = 1L << (Int32)TableID.StickyNotes,

        /// <summary>
        /// Max value
        /// </summary>
        Any = Int64.MaxValue
    }
}
