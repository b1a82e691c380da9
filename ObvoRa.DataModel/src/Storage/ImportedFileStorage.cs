/*
 * Loads and saves imported file groups together with their files. All reads run untracked.
 * LoadFiles returns groups created in a range, optionally for one user, newest first. Load fetches
 * one group by id. LoadCurrentFiles returns the group with the highest id plus its files. Add
 * stores a group and copies its generated id back to the business object through an after-commit
 * action. Update registers the group's listed files as added and updates the group itself. Both
 * write methods end with StoreInMemoryChanges.
 */
using JetBrains.Annotations;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Import;
using ObvoRa.DataModel.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Storage
{
    public class ImportedFileStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public ImportedFileStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public ICollection<ImportedFileGroup> LoadFiles(DateTime startTime, DateTime endTime, [CanBeNull] int? userId)
        {
            using (((IManagedUnitOfWork)_unitOfWork).SetNoTracking())
            {
                // Both ends of the creation range are inclusive. Files are selected by their
                // group's creation time.
                var query = _unitOfWork.ImportedFiles.IncludeRelation(r => r.ImportedFileGroup)
                                                     .GetAll()
                                                     .Where(f => f.ImportedFileGroup.Created >= startTime && f.ImportedFileGroup.Created <= endTime);

                if (userId.HasValue)
                {
                    // A null userId leaves the query unfiltered, so groups of all users are
                    // returned.
                    query = query.Where(f => f.ImportedFileGroup.UserId == userId.Value);
                }

                // Grouping starts from files, so a group with no files never appears in the
                // result. After ToList the projection runs in memory. Created.Value throws if a
                // group has no creation time, and the stored Status and Source are cast straight
                // to the enums.
                List<ImportedFileGroup> newImportedFiles = query.GroupBy(f => f.ImportedFileGroup)
                                                                .ToList()
                                                                .Select(g => new ImportedFileGroup
                                                                {
                                                                    Id = g.Key.ImportedFileGroupEntityId,
                                                                    Created = g.Key.Created.Value,
                                                                    ImportedFiles = g.ToList().Select(f => f.ConvertToBusinessObject()).ToList(),
                                                                    Status = (ProcessedStatus)g.Key.Status,
                                                                    Source = (ImportedFileGroupSource)g.Key.Source
                                                                })
                                                                .OrderByDescending(g => g.Created)
                                                                .ToList();

                return newImportedFiles;
            }
        }

        public ImportedFileGroup Load(long id)
        {
            using (((IManagedUnitOfWork)_unitOfWork).SetNoTracking())
            {
                // Takes the first group whose id matches.
                return _unitOfWork.ImportedFileGroups.Find(g => g.ImportedFileGroupEntityId == id).FirstOrDefault().ConvertToBusinessObject();
            }
        }

        public ImportedFileGroup LoadCurrentFiles(int? userId)
        {
            using (((IManagedUnitOfWork)_unitOfWork).SetNoTracking())
            {
                var query = _unitOfWork.ImportedFileGroups.GetAll();
                if (userId.HasValue)
                {
                    query = query.Where(g => g.UserId == userId.Value);
                }

                // "Current" means the highest group id, not the latest Created value.
                query = query.OrderByDescending(g => g.ImportedFileGroupEntityId);
                var group = query.FirstOrDefault();

                if (group == null)
                {
                    // With no matching group, an empty ImportedFileGroup is returned rather than
                    // null.
                    return new ImportedFileGroup();
                }

                var importedFileGroup = group.ConvertToBusinessObject();
                // The files are loaded in a separate query by group id, because the group query
                // includes no files.
                importedFileGroup.ImportedFiles =
                    _unitOfWork.ImportedFiles.GetAll().Where(f => f.ImportedFileGroupEntityId == group.ImportedFileGroupEntityId).ToList().Select(a => a.ConvertToBusinessObject()).ToList();

                return importedFileGroup;
            }
        }

        public void Add(ImportedFileGroup importedFileGroup)
        {
            var importedFileEntity = importedFileGroup.ConvertToEntity();
            _unitOfWork.ImportedFileGroups.Add(importedFileEntity);

            ((IManagedUnitOfWork)_unitOfWork).AddAfterCommitAction(() =>
            {
                importedFileGroup.Id = importedFileEntity.ImportedFileGroupEntityId;
            });

            ((IManagedUnitOfWork)_unitOfWork).StoreInMemoryChanges();
        }

        public void Update(ImportedFileGroup importedFileGroup)
        {
            var importedFileEntity = importedFileGroup.ConvertToEntity();
            var newImportedFiles = new List<DataAccess.Entities.ImportedFileEntity>();

            if (importedFileGroup.ImportedFiles != null)
            {
                foreach (var file in importedFileGroup.ImportedFiles)
                {
                    var fileEntity = file.ConvertToEntity();
                    // Each file takes its group id from the converted group entity, which links it
                    // to the existing group.
                    fileEntity.ImportedFileGroupEntityId = importedFileEntity.ImportedFileGroupEntityId;

                    newImportedFiles.Add(fileEntity);
                }
            
                // Every listed file is passed to Add, not Update, so each call registers all of
                // them as new entities.
                _unitOfWork.ImportedFiles.Add(newImportedFiles);
            }

            // When ImportedFiles is null, only the group itself is updated.
            _unitOfWork.ImportedFileGroups.Update(importedFileEntity);
            ((IManagedUnitOfWork)_unitOfWork).StoreInMemoryChanges();
            
        }
    }
}
