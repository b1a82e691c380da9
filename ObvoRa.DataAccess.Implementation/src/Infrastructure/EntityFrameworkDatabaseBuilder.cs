/*
 * Generates SQL Server script text for a mapped entity type: a nonclustered index, default-value
 * constraints, and AFTER INSERT and AFTER UPDATE triggers that set the Created and Modified
 * columns. Each public method first resolves the store table name through GetTableName, which
 * reads the context's Entity Framework metadata via GetEntitySet, and returns an empty string when
 * the type is not mapped. Nothing is executed here; the caller gets the text back and runs it.
 * Column names come from member expressions through GetPropertyName, and trigger key columns from
 * GetPrimaryKeys.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace ObvoRa.DataAccess.Implementation.Infrastructure
{
    public class EntityFrameworkDatabaseBuilder : ObvoRa.DataAccess.Implementation.Infrastructure.IDatabaseBuilder
    {
        readonly DbContext context;

        public EntityFrameworkDatabaseBuilder(DbContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            this.context = context;
        }

        /// <summary>
        /// columnIndex becomes the single ascending key column and each columnIncludeIndex
        /// expression an INCLUDE column. For key DriverId with includes Start and End on table
        /// Activities, the name is IX_Activities_DriverId_Start_End_IncludeColumn_StartEnd, because
        /// include names go both into the underscore-joined list and, with no separator, after
        /// IncludeColumn.
        /// </summary>
        public string CreateIndex<T>(Expression<Func<T, object>> columnIndex, params Expression<Func<T, object>>[] columnIncludeIndex)
        {
            string tableName = GetTableName(typeof(T));
            // An unmapped type yields an empty script instead of an exception.
            if (tableName == String.Empty)
            {
                return String.Empty;
            }

            StringBuilder columnIndexNameConcat = new StringBuilder();
            StringBuilder columnIndexPropertyConcat = new StringBuilder();
            columnIndexNameConcat.AppendFormat("{0}_", GetPropertyName(columnIndex));
            columnIndexPropertyConcat.AppendFormat("[{0}] ASC,", GetPropertyName(columnIndex));

            StringBuilder columnIncludeIndexPropertyConcat = new StringBuilder();
            StringBuilder columnIncludeIndexPropertyNameConcat = new StringBuilder();

            foreach (var column in columnIncludeIndex)
            {
                columnIndexNameConcat.AppendFormat("{0}_", GetPropertyName(column));
                string property = GetPropertyName(column);
                columnIncludeIndexPropertyConcat.AppendFormat("[{0}],", property);
                columnIncludeIndexPropertyNameConcat.AppendFormat("{0}", property);
            }

            var indexName = String.Format(@"IX_{0}_{1}_IncludeColumn_{2}", tableName, columnIndexNameConcat.ToString().TrimEnd('_'), columnIncludeIndexPropertyNameConcat.ToString());
            // Names of 128 characters or more are cut to their first 128, so two long names with
            // that prefix in common end up with the same index name.
            if (indexName.Length >= 128)
            {
                indexName = indexName.Substring(0, 128); //max index name lenght is 128 chars
            }
            // sysindexes is searched by name only, so an index of this name on any table stops
            // creation; the IF guards only the CREATE statement that follows it.
            string checkCommand = String.Format(@"IF NOT EXISTS (SELECT name FROM sysindexes WHERE name = '{0}')", indexName);

            // With no include expressions the INCLUDE clause is left out, since an empty INCLUDE
            // () list is not valid T-SQL.
            if (columnIncludeIndexPropertyConcat.Length > 0)
            {
                return String.Format(@"{0} CREATE NONCLUSTERED INDEX [{1}] ON [dbo].[{2}] ({3}) INCLUDE ({4}); ",
                    checkCommand,
                    indexName,
                    tableName,
                    columnIndexPropertyConcat.ToString().TrimEnd(','),
                    columnIncludeIndexPropertyConcat.ToString().TrimEnd(','));
            }
            else
            {
                return String.Format(@"{0} CREATE NONCLUSTERED INDEX [{1}] ON [dbo].[{2}] ({3}); ",
                    checkCommand,
                    indexName,
                    tableName,
                    columnIndexPropertyConcat.ToString().TrimEnd(','));
            }
        }

        /// <summary>
        /// Drops &lt;table&gt;_OnCreated if it exists; running this before CreateOnCreatedTrigger's
        /// script lets the trigger be recreated, because CREATE TRIGGER fails on a name already in
        /// use.
        /// </summary>
        public string DeleteOnCreatedTrigger(Type entityType)
        {
            string tableName = GetTableName(entityType);
            if (tableName == String.Empty)
            {
                return String.Empty;
            }

            return String.Format(@"IF OBJECTPROPERTY(OBJECT_ID('{0}_OnCreated'), 'IsTrigger') = 1
                                   BEGIN
                                   	DROP TRIGGER {0}_OnCreated
                                   END", tableName);
        }

        /// <summary>
        /// OBJECT_ID gives NULL for a missing object and OBJECTPROPERTY of NULL is NULL, so the
        /// ALTER runs only while no object named DF_&lt;table&gt;_Created exists, and rerunning the
        /// script adds nothing twice.
        /// </summary>
        public string CreateDefaultValueConstraintsForCreated(Type entityType)
        {
            string tableName = GetTableName(entityType);
            if (tableName == String.Empty)
            {
                return String.Empty;
            }

            return String.Format(@"IF OBJECTPROPERTY(OBJECT_ID('DF_{0}_Created'), 'IsConstraint') IS NULL
                             BEGIN
                                ALTER TABLE {0} ADD CONSTRAINT DF_{0}_Created DEFAULT GetDate() FOR Created
                             END", tableName);
        }

        /// <summary>
        /// Same guard and GetDate() default as the Created variant, for the Modified column under
        /// the name DF_&lt;table&gt;_Modified.
        /// </summary>
        public string CreateDefaultValueConstraintsForModified(Type entityType)
        {
            string tableName = GetTableName(entityType);
            if (tableName == String.Empty)
            {
                return String.Empty;
            }

            return String.Format(@"IF OBJECTPROPERTY(OBJECT_ID('DF_{0}_Modified'), 'IsConstraint') IS NULL
                             BEGIN
                                 ALTER TABLE {0} ADD CONSTRAINT DF_{0}_Modified DEFAULT GetDate() FOR Modified
                             END", tableName);
        }

        /// <summary>
        /// Returns an unguarded CREATE TRIGGER that stamps inserted rows with the server time; its
        /// key column is the CLR type name plus Id (Violation gives ViolationId), not a value read
        /// from the mapping. CREATE TRIGGER must open its batch in SQL Server, so this text runs as
        /// a batch of its own.
        /// </summary>
        public string CreateOnCreatedTrigger(Type entityType)
        {
            string tableName = GetTableName(entityType);
            if (tableName == String.Empty)
            {
                return String.Empty;
            }

            string tableKeyName = entityType.Name + "Id";

            return String.Format(@"CREATE TRIGGER {0}_OnCreated
                                   ON {0}
                                   AFTER INSERT
                                   AS
                                      UPDATE {0}
                                      SET Modified = GETDATE(), Created = GETDATE()
                                      WHERE {1} IN (SELECT DISTINCT {1} FROM Inserted)",
                tableName, tableKeyName);
        }

        /// <summary>
        /// The query returns one row holding 1 when &lt;table&gt;_OnModified exists as a trigger
        /// and 0 otherwise, which tells a caller whether CreateOnModifiedTrigger's script is
        /// needed.
        /// </summary>
        public string OnModifiedTriggerExists(Type entityType)
        {
            string tableName = GetTableName(entityType);
            if (tableName == String.Empty)
            {
                return String.Empty;
            }

            return String.Format("SELECT CASE WHEN OBJECTPROPERTY(OBJECT_ID('{0}_OnModified'), 'IsTrigger') = 1 THEN 1 ELSE 0 END", tableName);
        }

        public string CreateOnModifiedTrigger(Type entityType)
        {
            string tableName = GetTableName(entityType);
            if (tableName == String.Empty)
            {
                return String.Empty;
            }

            var primaryKeys = GetPrimaryKeys(entityType);

            var primaryKeysWhereClause = string.Empty;
            // Each store key adds one IN test, joined by AND: keys DriverId and Day give "
            // DriverId IN (SELECT DISTINCT DriverId FROM Inserted) AND Day IN (SELECT DISTINCT Day
            // FROM Inserted)", appended straight after WHERE.
            foreach (var key in primaryKeys)
            {
                if (!string.IsNullOrEmpty(primaryKeysWhereClause))
                {
                    primaryKeysWhereClause += " AND";
                }

                primaryKeysWhereClause += " " + key + " IN (SELECT DISTINCT " + key + " FROM Inserted)";
            }

            return String.Format(@"CREATE TRIGGER {0}_OnModified
                                   ON {0}
                                   AFTER UPDATE
                                   AS
                                     UPDATE {0}
                                     SET Modified = GETDATE()
                                     WHERE",
                tableName) + primaryKeysWhereClause;
        }

        /// <summary>
        /// Only the last member name is returned, so x =&gt; x.Driver.Name yields Name.
        /// </summary>
        protected virtual string GetPropertyName<T>(Expression<Func<T, object>> propertyExpression)
        {
            return GetPropertyExpressionMember(propertyExpression).Member.Name;
        }

        /// <summary>
        /// A lambda typed to return object wraps value-type members in a Convert node, which is
        /// unwrapped here; any body that is not a member access after that fails with
        /// InvalidCastException.
        /// </summary>
        protected virtual MemberExpression GetPropertyExpressionMember<T>(Expression<Func<T, object>> propertyExpression)
        {
            if (propertyExpression.Body is UnaryExpression)
            {
                return (MemberExpression)((UnaryExpression)propertyExpression.Body).Operand;
            }
            return (MemberExpression)propertyExpression.Body;
        }

        /// <summary>
        /// Returns the key member names of the store entity set, that is, column names; an unmapped
        /// type gives an empty list.
        /// </summary>
        protected List<string> GetPrimaryKeys(Type type)
        {
            EntitySet entitySet = this.GetEntitySet(type);
            if (entitySet == null)
            {
                return new List<string>();
            }
            return entitySet.ElementType.KeyMembers.Select(e => e.Name).ToList();
        }

        /// <summary>
        /// Gets database table name from entity type (entiti have to be mapped in entity framework)
        /// </summary>
        protected virtual string GetTableName(Type type)
        {
            EntitySet entitySet = this.GetEntitySet(type);

            if (entitySet == null)
            {
                return string.Empty;
            }

            // Uses the Table metadata value when it is a string and otherwise falls back to the
            // store entity set's name.
            return entitySet.MetadataProperties["Table"].Value as String ?? entitySet.Name;
        }

        /// <summary>
        /// Finds the object-space entity type whose CLR type matches, then the store entity type of
        /// the same name, then the C-S mapping that reaches it. Three lookups are tried in order:
        /// an entity set named after the type, a mapping whose type mappings name the type, and a
        /// mapping that covers it through IsOfEntityTypes, as in an inheritance hierarchy.
        /// </summary>
        private EntitySet GetEntitySet(Type type)
        {
            MetadataWorkspace metadataWorkspace = ((IObjectContextAdapter)this.context).ObjectContext.MetadataWorkspace;

            var objectItemCollection = ((ObjectItemCollection)(metadataWorkspace.GetItemCollection(DataSpace.OSpace)));
            var allEntityTypes = metadataWorkspace.GetItems<EntityType>(DataSpace.OSpace);
            var entityType = allEntityTypes.SingleOrDefault(e => objectItemCollection.GetClrType(e) == type);

            if (entityType == null) // maybe entity is enum member or not registerated at DbContext
            {
                return null;
            }

            var entityTypes = metadataWorkspace.GetItems(DataSpace.SSpace).Where(x => x.BuiltInTypeKind == BuiltInTypeKind.EntityType).Cast<EntityType>();
            // Single throws when no store entity type, or more than one, carries that name.
            var selectedType = entityTypes.Single(x => x.Name == entityType.Name);
            var containerMapping = metadataWorkspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single().EntitySetMappings.ToList();

            //If the name is wrong please see convension table name and class name or use ToTable("WalutyNbp") in DbContext
            EntitySetMapping entitySetMapping = containerMapping.SingleOrDefault(x => x.EntitySet.Name == selectedType.Name);
            if (entitySetMapping != null)
            {
                return entitySetMapping.EntityTypeMappings.Single().Fragments.Single().StoreEntitySet;
            }

            entitySetMapping = containerMapping.SingleOrDefault(x => x.EntityTypeMappings.Any(y => y.EntityType != null && y.EntityType.Name == selectedType.Name));
            if (entitySetMapping != null)
            {
                return entitySetMapping.EntityTypeMappings.Where(x => x.EntityType != null).Single(x => x.EntityType.Name == entityType.Name).Fragments.Single().StoreEntitySet;
            }

            return containerMapping.Single(x => x.EntityTypeMappings.Any(y => y.IsOfEntityTypes.Any(z => z.Name == selectedType.Name))).EntityTypeMappings.First(x => x.IsOfEntityTypes.Any(y => y.Name == selectedType.Name)).Fragments.Single().StoreEntitySet;
        }
    }
}
