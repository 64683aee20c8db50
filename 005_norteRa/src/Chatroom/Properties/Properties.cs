/*
 * Defines flag enums describing implicit-use kinds and targets, whose values combine bitwise.
 */
namespace norteRa.Chatroom.Properties {
    using System;
    
    
    [FlagsAttribute()]
    public enum ImplicitUseKindFlags {
        
        Access = 1,
        
        Assign = 2,
        
        InstantiatedWithFixedConstructorSignature = 4,
        
        InstantiatedNoFixedConstructorSignature = 8,
        
        /// <summary>
        /// Default 7 equals Access, Assign and fixed-signature instantiation combined.
        /// </summary>
        Default = 7,
    }
    
    [FlagsAttribute()]
    public enum ImplicitUseTargetFlags {
        
        Itself = 1,
        
        Members = 2,
        
        /// <summary>
        /// Itself plus Members.
        /// </summary>
        WithMembers = 3,
        
        Default = 1,
    }
}
