using System;
using System.Linq;

namespace FTM.Data.DB
{
    /// <summary>
    /// Keeps the rows of another table in step when a record changes.
    /// </summary>
    public class DbTrigger
    {
        /// <summary>
        /// The table whose rows the trigger changes.
        /// </summary>
        public DbTable DataObject { get; set; }

        /// <summary>
        /// The change to the record that runs the trigger.
        /// </summary>
        public TriggerOperation Operation { get; set; }

        /// <summary>
        /// The trigger changes nothing unless this holds.
        /// </summary>
        public Func<DbTriggerContext, bool> Condition { get; set; }

        /// <summary>
        /// Selects the rows that are changed.
        /// </summary>
        public TriggerFilter Filter { get; set; }

        /// <summary>
        /// The columns set in the selected rows.
        /// </summary>
        public TriggerBehavior[] Behaviors { get; set; }

        /// <summary>
        /// When the condition holds, sets the behaviours' columns in the rows of DataObject that the
        /// filter selects, through the changed record's database.
        /// </summary>
        public void Execute(DbTriggerContext context)
        {
            if (!Condition(context))
            {
                return;
            }

            var criteria = Filter.Criteria
                .Select(c => new Tuple<int, object>(c.Item1, context.GetRow(c.Item3)[c.Item2]))
                .ToArray();
            var values = Behaviors
                .Select(b => new Tuple<int, object>(b.DestinationColumn,
                    b.Transform == null
                        ? context.Current[b.SourceColumn]
                        : b.Transform(context, context.Current[b.SourceColumn])))
                .ToArray();

            context.Record.Db.UpdateRows(DataObject, criteria, values);
        }
    }
}
