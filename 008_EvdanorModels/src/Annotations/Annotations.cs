/*
 * Defines assertion and usage-hint enums; the three [Flags] enums build combined members from
 * single bits, so values can be ORed and tested.
 */
using System;

namespace Evdanor.Models.Annotations
{
    /// <summary>
    /// Same names as the enums in Evdanor.Models; importing both namespaces makes them
    /// ambiguous.
    /// </summary>
    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3,
    }

    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// UpdatedContent is 2|4 = 6, so it also contains ModifyExistingContent.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 1|2|4 = 7; C# lets it refer to members declared after it.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithInheritors = 4,
        /// <summary>
        /// WithMembers is 1|2 = 3; WithInheritors (4) is part of no combined member.
        /// </summary>
        WithMembers = Itself | Members
    }
}
