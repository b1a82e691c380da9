/*
 * Loads, adds and deletes driver contract templates, each of which wraps a complete driver
 * contract entity. Loading reads untracked and eagerly includes the contract and its rate and
 * option collections, then maps each row to a DriverContractTemplate. Adding converts the contract
 * to an entity and forces it into a standalone template state. Deleting matches on the template
 * id. Writes are only registered on the unit of work.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Storage
{
    public class DriverContractTemplateStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public DriverContractTemplateStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public List<DriverContractTemplate> LoadAllTemplates()
        {
            // The cast requires the unit of work to also implement IManagedUnitOfWork, otherwise
            // it throws InvalidCastException. No-tracking applies only inside this using scope.
            using (((IManagedUnitOfWork)_unitOfWork).SetNoTracking())
            {
                // The contract and its four related collections are included in the same query, so
                // ConvertToBusinessObject finds them already loaded. ToList runs the query before
                // the mapping, which then happens in memory.
                return _unitOfWork.DriverContractTemplates.IncludeRelation(template => template.DriverContractEntity)
                                                          .IncludeRelation(template => template.DriverContractEntity.AdditionalRates)
                                                          .IncludeRelation(template => template.DriverContractEntity.AdditionalRatesSelectedOptions)
                                                          .IncludeRelation(template => template.DriverContractEntity.LumpSumRates)
                                                          .IncludeRelation(template => template.DriverContractEntity.LumpSumSelectedOptions)
                                                          .GetAll()
                                                          .ToList()
                                                          .Select(x => new DriverContractTemplate
                                                          {
                                                              TemplateId = x.DriverContractTemplateEntityId,
                                                              TemplateName = x.TemplateName,
                                                              Contract = x.DriverContractEntity.ConvertToBusinessObject()
                                                          }).ToList();
            }
        }

        public void AddNewTemplate(DriverContractTemplate template)
        {
            var templateEntity = new DataAccess.Entities.DriverContractTemplateEntity
            {
                TemplateName = template.TemplateName,
                DriverContractEntity = template.Contract.ConvertToEntity(null)
            };

            // These values override whatever the conversion produced. The stored contract is
            // always a template, never an annex, with no parent and no annexes, even when
            // template.Contract came from an annex.
            templateEntity.DriverContractEntity.IsTemplate = true;
            templateEntity.DriverContractEntity.IsAnnex = false;
            templateEntity.DriverContractEntity.ParentContract = null;
            templateEntity.DriverContractEntity.ParentContractId = null;
            templateEntity.DriverContractEntity.Annexes = new List<DataAccess.Entities.DriverContractEntity>();

            _unitOfWork.DriverContractTemplates.Add(templateEntity);
        }

        public void DeleteTemplate(DriverContractTemplate template)
        {
            // Only TemplateId is used for matching. The other fields of the passed object are
            // ignored.
            _unitOfWork.DriverContractTemplates.DeleteByExpression(x => x.DriverContractTemplateEntityId == template.TemplateId);
        }
    }
}
