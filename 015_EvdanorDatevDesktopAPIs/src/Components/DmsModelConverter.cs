/*
 * Maps DMS models between layers through overloads of one Convert name. Internal DMS models become
 * public or public V200 models, and public V200 domains and property templates become
 * Evdanor.Models.Datev.DatevDms types. The compiler picks the overload from the argument type, and
 * each list overload reuses its single-item overload through Select(Convert). A null input mostly
 * yields a placeholder with default or empty identifiers rather than null; the document revision
 * user and document state converters return null instead. A null list becomes an empty list.
 */
using Evdanor.Datev.DesktopAPIs.Models.DMS.Public;
using PublicModel = Evdanor.Datev.DesktopAPIs.Models.DMS.Public;
using PublicModelV200 = Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200;
using InternalModel = Evdanor.Datev.DesktopAPIs.Models.DMS.Internal;

namespace Evdanor.Datev.DesktopAPIs.Components;

internal static class DmsModelConverter {
    #region Acknowledgement
    /// <summary>
    /// Every nullable field is collapsed to a non-null value: a missing date becomes
    /// DateTime.MinValue, a missing id Guid.Empty, a missing name an empty string and a missing
    /// deleted flag false. A null source gets the same date and id defaults, with Name and
    /// IsDeleted left as the constructor sets them.
    /// </summary>
    public static PublicModelV200.AcknowledgementUser Convert(InternalModel.AcknowledgementUser source) {
        if (source == null)
            return new PublicModelV200.AcknowledgementUser(
                removedAcknowledgement: DateTime.MinValue,
                acknowledged: DateTime.MinValue,
                id: Guid.Empty
                );

        var model = new PublicModelV200.AcknowledgementUser(
            removedAcknowledgement: source.RemovedAcknowledgement ?? DateTime.MinValue,
            acknowledged: source.Acknowledged ?? DateTime.MinValue,
            id: source.Id ?? Guid.Empty
            ) {
            Name = source.Name ?? string.Empty,
            IsDeleted = source.IsDeleted ?? false
        };
        return model;
    }
    public static List<PublicModelV200.AcknowledgementUser> Convert(List<InternalModel.AcknowledgementUser> sources) {
        if (sources == null)
            return new List<PublicModelV200.AcknowledgementUser>();

        // Select(Convert) binds to the single-user overload, so a null element in the list becomes
        // a placeholder user rather than null.
        var models = sources.Select(Convert).ToList();
        return models;
    }
    #endregion Acknowledgement

    #region ModelClass
    /// <summary>
    /// A null source gives a class with id 0. Otherwise id and name are copied unchanged, so a null
    /// Name stays null here, unlike in the acknowledgement mapping.
    /// </summary>
    public static PublicModelV200.ModelClass Convert(InternalModel.ModelClass source) {
        if (source == null)
            return new PublicModelV200.ModelClass(0);

        var model = new PublicModelV200.ModelClass(
            id: source.Id
            ) {
            Name = source.Name
        };
        return model;
    }
    #endregion ModelClass

    #region DocumentCreationUser
    /// <summary>
    /// Unlike the revision user converter below, a null creation user yields a placeholder with a
    /// default id, so a caller always gets an object back.
    /// </summary>
    public static PublicModelV200.AllOfDocumentCreationUser Convert(InternalModel.AllOfDocumentCreationUser source) {
        if (source == null)
            return new PublicModelV200.AllOfDocumentCreationUser(default);

        var model = new PublicModelV200.AllOfDocumentCreationUser(
            id: source.Id
            ) {
            IsDeleted = source.IsDeleted,
            IsUserGroup = source.IsUserGroup,
            Name = source.Name,
        };
        return model;
    }
    #endregion DocumentCreationUser

    #region DocumentRevisionUser
    /// <summary>
    /// Returns null for a null source, so callers must check the result before reading from it.
    /// </summary>
    public static PublicModelV200.AllOfDocumentRevisionUser? Convert(InternalModel.AllOfDocumentRevisionUser source) {
        if (source == null)
            return null;

        var model = new PublicModelV200.AllOfDocumentRevisionUser(source.Id) {
            IsDeleted = source.IsDeleted,
            IsUserGroup = source.IsUserGroup,
            Name = source.Name
        };
        return model;
    }
    #endregion DocumentRevisionUser

    #region User
    public static PublicModelV200.User Convert(InternalModel.User source) {
        if (source == null)
            return new PublicModelV200.User(default);

        var model = new PublicModelV200.User(
            id: source.Id
            ) {
            Name = source.Name,
            IsDeleted = source.IsDeleted,
            IsUserGroup = source.IsUserGroup
        };
        return model;
    }
    #endregion User

    #region DocumentDomain
    /// <summary>
    /// Document domain, folder, individual reference and register all follow one pattern. A null
    /// source yields an object from the parameterless constructor; otherwise only id and name are
    /// passed to the two-argument constructor.
    /// </summary>
    public static PublicModel.DocumentDomain Convert(InternalModel.DocumentDomain source) {
        if (source == null)
            return new PublicModel.DocumentDomain();

        var model = new PublicModel.DocumentDomain(source.Id, source.Name);
        return model;
    }
    #endregion DocumentDomain

    #region Employee
    public static PublicModelV200.Employee Convert(InternalModel.Employee source) {
        if (source == null)
            return new PublicModelV200.Employee(default);

        var model = new PublicModelV200.Employee(source.Id
            ) {
            Name = source.Name,
            IsActive = source.IsActive
        };
        return model;
    }
    #endregion Employee

    #region DocumentFolder
    public static PublicModel.DocumentFolder Convert(InternalModel.DocumentFolder source) {
        if (source == null)
            return new PublicModel.DocumentFolder();

        var model = new PublicModel.DocumentFolder(source.Id, source.Name);
        return model;
    }
    #endregion DocumentFolder

    #region DocumentIndividualReference
    public static PublicModel.DocumentIndividualReference Convert(InternalModel.DocumentIndividualReference source) {
        if (source == null)
            return new PublicModel.DocumentIndividualReference();

        var model = new PublicModel.DocumentIndividualReference(source.Id, source.Name);
        return model;
    }
    #endregion DocumentIndividualReference

    #region Note
    /// <summary>
    /// The note is constructed with null text and a false popup, and both are then overwritten from
    /// the source. A null source and a source with null text and false popup therefore give equal
    /// notes.
    /// </summary>
    public static PublicModelV200.Note Convert(InternalModel.Note source) {
        if (source == null)
            return new PublicModelV200.Note(text: null, popup: false);

        var model = new PublicModelV200.Note(text: null, popup: false) {
            Text = source.Text,
            Popup = source.Popup
        };
        return model;
    }
    #endregion Note

    #region Order
    /// <summary>
    /// The id goes to the constructor, and the assessment year, creation year, name and number are
    /// copied as they are. A null source gets a default id.
    /// </summary>
    public static PublicModelV200.Order Convert(InternalModel.Order source) {
        if (source == null)
            return new PublicModelV200.Order(default);

        var model = new PublicModelV200.Order(source.Id
            ) {
            AssessmentYear = source.AssessmentYear,
            CreationYear = source.CreationYear,
            Name = source.Name,
            Number = source.Number
        };
        return model;
    }
    #endregion Order

    #region DocumentPropertyTemplate
    /// <summary>
    /// Supplement and id go to the constructor and the name is set afterwards. A null source yields
    /// a null supplement and a default id.
    /// </summary>
    public static PublicModelV200.DocumentPropertyTemplates Convert(InternalModel.DocumentPropertyTemplates source) {
        if (source == null)
            return new PublicModelV200.DocumentPropertyTemplates(null, default);

        var model = new PublicModelV200.DocumentPropertyTemplates(source.Supplement, source.Id) {
            Name = source.Name
        };
        return model;
    }
    #endregion DocumentPropertyTemplate

    #region Register
    public static PublicModel.Register Convert(InternalModel.Register source) {
        if (source == null)
            return new PublicModel.Register();

        var model = new PublicModel.Register(source.Id, source.Name);
        return model;
    }
    #endregion Register

    #region SecureArea
    /// <summary>
    /// A null source gives a secure area whose id is an empty string.
    /// </summary>
    public static PublicModelV200.SecureArea Convert(InternalModel.SecureArea source) {
        if (source == null)
            return new PublicModelV200.SecureArea("");

        var model = new PublicModelV200.SecureArea(source.Id) {
            Name = source.Name
        };
        return model;
    }
    #endregion SecureArea

    #region DocumentState
    public static PublicModelV200.DocumentState? Convert(InternalModel.DocumentStateV200 source) {
        if (source == null)
            return null;

        var model = new PublicModelV200.DocumentState(source.Id) {
            Name = source.Name
        };
        return model;
    }
    #endregion DocumentState

    #region StructureItem
    /// <summary>
    /// All nine structure fields go to the constructor in this order, with the source's Type
    /// feeding structureType, and Id is set afterwards. A null source yields a placeholder with an
    /// empty name, structureType 1, parent counter 0, and null dates, link and comment.
    /// </summary>
    public static PublicModelV200.StructureItem Convert(InternalModel.V200.StructureItemV200 source) {
        if (source == null)
            return new PublicModelV200.StructureItem(name: "", counter: default, creationDate: null, lastModificationDate: null, structureType: 1, parentCounter: 0, documentLink: null, documentFileId: default, revisionComment: null);

        var model = new PublicModelV200.StructureItem(source.Name, source.Counter, source.CreationDate, source.LastModificationDate, source.Type, source.ParentCounter, source.DocumentLink, source.DocumentFileId, source.RevisionComment) {
            Id = source.Id
        };
        return model;
    }
    public static List<PublicModelV200.StructureItem> Convert(List<InternalModel.V200.StructureItemV200> sources) {
        if (sources == null)
            return new List<PublicModelV200.StructureItem>();

        var models = sources.Select(Convert).ToList();
        return models;
    }
    #endregion StructureItem

    #region Domain
    /// <summary>
    /// Builds the DmsDomain tree in source order: a DmsDomainFolder for each folder, holding a
    /// DmsRegister for each of that folder's registers. Only ids and names are carried over, at
    /// every level.
    /// </summary>
    public static Evdanor.Models.Datev.DatevDms.DmsDomain Convert(PublicModelV200.Domain source) {
        if (source == null)
            return new Evdanor.Models.Datev.DatevDms.DmsDomain();

        var model = new Evdanor.Models.Datev.DatevDms.DmsDomain(source.Id, source.Name);
        foreach (var folder in source.Folder) {
            var folderModel = new Evdanor.Models.Datev.DatevDms.DmsDomainFolder(folder.Id, folder.Name);
            foreach (var register in folder.Registers) {
                var registerModel = new Evdanor.Models.Datev.DatevDms.DmsRegister(register.Id, register.Name);
                folderModel.Registers.Add(registerModel);
            }
            model.Folders.Add(folderModel);
        }
        return model;
    }
    /// <summary>
    /// Each domain in the list is converted with its whole folder and register tree.
    /// </summary>
    public static List<Evdanor.Models.Datev.DatevDms.DmsDomain> Convert(List<PublicModelV200.Domain> sources) {
        if (sources == null)
            return new List<Evdanor.Models.Datev.DatevDms.DmsDomain>();

        var models = sources.Select(Convert).ToList();
        return models;
    }
    #endregion Domain

    #region PropertyTemplate
    /// <summary>
    /// All six template fields are passed by name to the DmsPropertyTemplate constructor; a null
    /// source uses the parameterless constructor instead.
    /// </summary>
    public static Evdanor.Models.Datev.DatevDms.DmsPropertyTemplate Convert(PublicModelV200.PropertyTemplate source) {
        if (source == null)
            return new Evdanor.Models.Datev.DatevDms.DmsPropertyTemplate();

        var model = new Evdanor.Models.Datev.DatevDms.DmsPropertyTemplate(
            id: source.Id,
            name: source.Name,
            documentClass: source.DocumentClass,
            supplement: source.Supplement,
            inboxDocumentTypeNumber: source.InboxDocumentTypeNumber,
            outboxDocumentTypeNumber: source.OutboxDocumentTypeNumber
            );
        return model;
    }
    public static List<Evdanor.Models.Datev.DatevDms.DmsPropertyTemplate> Convert(List<PublicModelV200.PropertyTemplate> sources) {
        if (sources == null)
            return new List<Evdanor.Models.Datev.DatevDms.DmsPropertyTemplate>();

        var models = sources.Select(Convert).ToList();
        return models;
    }
    #endregion PropertyTemplate
}
