/*
 * Tells System.Text.Json how to read and write an IToolDock through direct property access rather
 * than reflection. IToolDockPropInit builds one JsonPropertyInfo per member in a 52-slot array.
 * Slots 0 to 3 come from IToolDock itself, 4 to 18 from IDock, and 19 to 51 from IDockable, and
 * the slot order is the order the keys are written. Each entry pairs a name and value type with
 * static getter and setter delegates that cast the boxed object to the interface that declares the
 * member, so every instance handled here must implement all three interfaces. The
 * JsonSerializerOptions passed in decide the naming, ignore, number and nullability rules that the
 * entries leave unset.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Dock.Model.Controls;
using Dock.Model.Core;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using GalmeLia.App.Docks.Panels;

namespace Dock.Serializer.SystemTextJson
{
    internal sealed partial class DockSerializerGeneratedJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds a new array on every call, with each entry tied to the options argument. Six
        /// entries have no setter: CanGoBack, CanGoForward, GoBack, GoForward, Navigate and Close.
        /// Their values are written out, but a matching key in the input has nothing to assign to,
        /// so after reading those members keep whatever the object itself reports.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] IToolDockPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The length of 52 matches the entries below, and slots 0 through 51 are each assigned
            // once. Adding or removing a member means changing this size and renumbering every
            // slot that follows, or the array ends with an empty slot or an index out of range.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[52];
            // Alignment is declared on IToolDock and is an enum. Converter is null, so the enum is
            // handled the way the options say. Without a JsonStringEnumConverter it is written as
            // its underlying number, so a member whose value is 2 is written as 2 and read back
            // from 2.
            var info = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.Alignment>
            {
                // All entries in this method carry IsProperty, IsPublic and IsVirtual set to true,
                // because every member described here is a public property reached through an
                // interface.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Controls.IToolDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Controls.IToolDock)obj).Alignment,
                Setter = static (obj, value) => ((global::Dock.Model.Controls.IToolDock)obj).Alignment = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Alignment",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Controls.IToolDock).GetProperty("Alignment", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.Alignment), global::System.Array.Empty<global::System.Type>(), null)
            };
            // The type argument is left out here and C# infers Alignment from info, so this builds
            // the same kind of entry as the explicit calls below. The options object passed in
            // becomes the entry's owner, and its naming policy and converters apply to this
            // member.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info);
            // IsExpanded is a plain bool, so the JSON must hold true or false. A string "true" or
            // a number 1 fails to read unless the options supply a converter that accepts them.
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // DeclaringType is IToolDock, and the getter and setter cast to that interface.
                // Handing this metadata an object that does not implement IToolDock would end in
                // an InvalidCastException at the first access.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Controls.IToolDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Controls.IToolDock)obj).IsExpanded,
                Setter = static (obj, value) => ((global::Dock.Model.Controls.IToolDock)obj).IsExpanded = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsExpanded",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Controls.IToolDock).GetProperty("IsExpanded", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 1. JsonPropertyName is null, so the key comes from PropertyName passed through
            // the options' naming policy. Under a camelCase policy IsExpanded is written as
            // isExpanded, and without a policy it stays IsExpanded.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info2);
            // IgnoreCondition is null for AutoHide, so whether it is skipped follows the options'
            // DefaultIgnoreCondition. With WhenWritingDefault a false AutoHide is left out, and
            // reading that output leaves AutoHide at the value the new object starts with.
            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // HasJsonInclude and IsExtensionData are both false. The member is serialized only
                // because it is public, and it is an ordinary key rather than a catch-all for
                // unknown keys in the input.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Controls.IToolDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Controls.IToolDock)obj).AutoHide,
                Setter = static (obj, value) => ((global::Dock.Model.Controls.IToolDock)obj).AutoHide = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AutoHide",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Controls.IToolDock).GetProperty("AutoHide", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 2. Writing follows slot order, so AutoHide comes out after IsExpanded and
            // before GripMode within one JSON object.
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info3);
            // GripMode is the last member declared on IToolDock itself. From slot 4 onward every
            // entry belongs to IDock or IDockable, and its DeclaringType and casts change to
            // match.
            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.GripMode>
            {
                // AttributeProviderFactory runs only when something asks for the member's custom
                // attributes. It looks the property up by name, public or not, with GripMode as
                // the return type and an empty index-parameter list, so an indexer of the same
                // name is never picked up.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Controls.IToolDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Controls.IToolDock)obj).GripMode,
                Setter = static (obj, value) => ((global::Dock.Model.Controls.IToolDock)obj).GripMode = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "GripMode",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Controls.IToolDock).GetProperty("GripMode", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.GripMode), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 3. CreatePropertyInfo<GripMode> fixes the value type, so with Converter null
            // the converter used for GripMode is whichever one the options resolve for that type.
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.GripMode>(options, info4);
            // VisibleDockables opens the IDock block and holds a list of child dockables. The
            // getter casts to IDock rather than IToolDock, which only works because the same
            // object is expected to implement both interfaces.
            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>>
            {
                // The element type is the IDockable interface. To read this list back, the options
                // or resolver must be able to create concrete dockables from their JSON; an
                // interface element type on its own cannot be instantiated.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).VisibleDockables!,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDock)obj).VisibleDockables = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "VisibleDockables",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("VisibleDockables", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 4. The ! in the getter and setter only silences nullable warnings at compile
            // time. A null list is still written as null and a JSON null is still stored, because
            // this slot leaves the nullability flags at their defaults.
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>>(options, info5);
            // ActiveDockable is written as a full nested object, not as an id. The same dockable
            // can therefore appear both here and inside VisibleDockables, unless the options'
            // ReferenceHandler turns repeated instances into references.
            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
            {
                // ActiveDockable, DefaultDockable and FocusedDockable share the value type
                // IDockable, so all three go through the same IDockable metadata from the options
                // and are written in the same shape.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).ActiveDockable!,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDock)obj).ActiveDockable = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ActiveDockable",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("ActiveDockable", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 5. If the options set DefaultIgnoreCondition to WhenWritingNull, a null
            // ActiveDockable is dropped from the output, and reading it back leaves the property
            // untouched instead of assigning null.
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info6);
            // DefaultDockable is handled exactly like ActiveDockable. Only the property its
            // delegates read and write is different.
            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
            {
                // The getter and setter go through the IDock interface, so a class that implements
                // IDock explicitly still exposes this member to the serializer.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).DefaultDockable!,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDock)obj).DefaultDockable = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DefaultDockable",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("DefaultDockable", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 6, in the middle of the IDock block that runs from slot 4 to slot 18.
            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info7);
            // FocusedDockable completes the three single IDockable references. Any of these
            // references can lead back into the same tree, and with no ReferenceHandler in the
            // options a cycle ends in a JsonException once the nesting passes MaxDepth.
            var info8 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).FocusedDockable!,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDock)obj).FocusedDockable = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "FocusedDockable",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("FocusedDockable", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 7. Because the value type is an interface, the written shape depends on how the
            // options describe IDockable, not on the runtime class of the focused dockable.
            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info8);
            // IsActive is a bool on IDock. Like the other bools, it is written as a JSON literal,
            // and reading rejects anything other than true or false.
            var info9 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).IsActive,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDock)obj).IsActive = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsActive",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("IsActive", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 8. The options' DefaultIgnoreCondition applies here as well, so
            // WhenWritingDefault drops a false IsActive from the output.
            properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info9);
            // OpenedDockablesCount is an int. A JSON value such as 2147483648 is out of range, and
            // a fractional value such as 1.5 is not an integer, so reading throws instead of
            // truncating.
            var info10 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                // NumberHandling is null, so the options' setting decides how this number is read.
                // With AllowReadingFromString set there, the string "3" would also be accepted and
                // stored as 3.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).OpenedDockablesCount,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDock)obj).OpenedDockablesCount = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OpenedDockablesCount",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("OpenedDockablesCount", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 9. When the options have WhenWritingDefault, a count of 0 is omitted from the
            // output, and reading leaves the property at its initial value.
            properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info10);
            // CanCloseLastDockable is a settable bool on IDock and follows the same true/false
            // rule as the other flags.
            var info11 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).CanCloseLastDockable,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDock)obj).CanCloseLastDockable = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanCloseLastDockable",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("CanCloseLastDockable", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 10. The entry is typed bool through the generic argument, so no boxing is
            // needed when the value is read or written.
            properties[10] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info11);
            // DockCapabilityPolicy has its own type from Dock.Model.Core and no converter is set
            // here. Its JSON shape comes entirely from the metadata the options resolve for that
            // type.
            var info12 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockCapabilityPolicy>
            {
                // Declared on IDock and settable, so a policy read from JSON replaces whatever
                // value the object held before.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).DockCapabilityPolicy,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDock)obj).DockCapabilityPolicy = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DockCapabilityPolicy",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("DockCapabilityPolicy", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockCapabilityPolicy), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 11. Reading any nested members inside this value is governed by the metadata
            // for DockCapabilityPolicy, not by this entry.
            properties[11] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockCapabilityPolicy>(options, info12);
            // CanGoBack has no setter in this entry. It is written to the output, but a CanGoBack
            // key in the input is skipped, so after reading the value comes from the object's own
            // state.
            var info13 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).CanGoBack,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanGoBack",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("CanGoBack", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 12. Because the entry has a getter and no setter, round-tripping a layout does
            // not restore this flag; only what the object computes or holds remains.
            properties[12] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info13);
            // CanGoForward mirrors CanGoBack: it is included when writing and is never assigned
            // from JSON through this entry.
            var info14 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).CanGoForward,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanGoForward",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("CanGoForward", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 13, the second of the two read-only bools on IDock.
            properties[13] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info14);
            // GoBack holds an ICommand and is read-only here, like the other navigation members.
            // It is serialized by its declared type ICommand, not its runtime class. ICommand
            // declares no properties, so a non-null command comes out as an empty JSON object.
            var info15 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand?>
            {
                // The value type is written as ICommand? in the generic argument, while the
                // attribute lookup uses typeof(ICommand). Nullable annotations on reference types
                // are not separate runtime types, so both refer to the same property.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).GoBack,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "GoBack",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("GoBack", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Windows.Input.ICommand), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 14. A null GoBack is written as null under default options, and the options'
            // DefaultIgnoreCondition can drop it.
            properties[14] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand?>(options, info15);
            // Marks GoBack's getter as not returning null. This takes effect only when the options
            // enable RespectNullableAnnotations; then a null GoBack makes serialization throw
            // instead of writing null.
            properties[14].IsGetNullable = false;
            // GoForward is the second read-only command and is treated the same as GoBack.
            var info16 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).GoForward,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "GoForward",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("GoForward", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Windows.Input.ICommand), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[15] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand?>(options, info16);
            // Same non-nullable getter rule as GoBack: ignored by default and enforced only under
            // RespectNullableAnnotations. No setter flag is cleared because the entry has no
            // setter.
            properties[15].IsGetNullable = false;
            // Navigate is a read-only command like GoBack and GoForward, so any Navigate key in
            // the input is skipped when reading.
            var info17 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).Navigate,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Navigate",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("Navigate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Windows.Input.ICommand), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[16] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand?>(options, info17);
            // The getter of slot 16 is declared non-nullable. With RespectNullableAnnotations on,
            // a dock whose Navigate is null cannot be written.
            properties[16].IsGetNullable = false;
            // Close is the last of the four commands. It has no setter either, so it is output
            // only.
            var info18 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).Close,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Close",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("Close", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Windows.Input.ICommand), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[17] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand?>(options, info18);
            // Slot 17. Like the other three commands, its getter is declared non-nullable, and
            // that matters only under RespectNullableAnnotations.
            properties[17].IsGetNullable = false;
            // EnableGlobalDocking is a settable bool and the final member contributed by IDock.
            var info19 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDock),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDock)obj).EnableGlobalDocking,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDock)obj).EnableGlobalDocking = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EnableGlobalDocking",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDock).GetProperty("EnableGlobalDocking", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 18 ends the IDock block. Slots 19 to 51 all cast to IDockable.
            properties[18] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info19);
            // Id opens the IDockable block. Its value type is string, and the flags set after the
            // entry is created make it non-nullable in both directions.
            var info20 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                // DeclaringType is now IDockable. IToolDock objects reach these members through
                // that interface, so the same casting rule as before applies.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).Id!,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).Id = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Id",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 19. The ! in the delegates hides compile-time warnings only; the runtime rules
            // for null come from the two flags that follow.
            properties[19] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info20);
            // The getter is treated as never returning null. With RespectNullableAnnotations on,
            // writing an object whose Id is null throws a JsonException.
            properties[19].IsGetNullable = false;
            // The setter is treated as rejecting null. With RespectNullableAnnotations on, input
            // such as {"Id": null} throws during reading; without that option the null reaches the
            // setter unchanged.
            properties[19].IsSetNullable = false;
            // Title is a string handled exactly like Id, including both non-nullable flags.
            var info21 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).Title!,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).Title = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Title",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("Title", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 20. A missing Title key is different from a null one: a missing key leaves the
            // property as the object starts, and no flag here changes that.
            properties[20] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info21);
            // Non-nullable getter for Title, enforced only when the options enable
            // RespectNullableAnnotations.
            properties[20].IsGetNullable = false;
            // Non-nullable setter for Title. Under RespectNullableAnnotations, {"Title": null}
            // fails to read, while {"Title": ""} is accepted because an empty string is not null.
            properties[20].IsSetNullable = false;
            // Context is typed object. Writing uses the runtime type of the value, so that type
            // needs metadata in the resolver the options use. Reading cannot rebuild the original
            // type: {"Context": {"a": 1}} yields a JsonElement wrapping that object, unless the
            // options' UnknownTypeHandling selects JsonNode.
            var info22 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).Context!,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).Context = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Context",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("Context", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(object), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 21. A value that was a view model before writing comes back as a JSON element
            // after reading, so code that expects its original type must convert it.
            properties[21] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<object>(options, info22);
            // Owner refers to another IDockable, usually one higher in the same tree. Whether
            // writing it repeats that object, turns it into a reference, or hits a cycle is
            // decided by the options' ReferenceHandler.
            var info23 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).Owner!,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).Owner = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Owner",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("Owner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 22. Without a ReferenceHandler, an owner that leads back to this dockable is
            // written again as a nested object until MaxDepth is exceeded and a JsonException is
            // thrown.
            properties[22] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info23);
            // OriginalOwner is another IDockable reference. It follows the same nesting and cycle
            // rules as Owner.
            var info24 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).OriginalOwner!,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).OriginalOwner = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OriginalOwner",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("OriginalOwner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 23, the last of the IDockable-typed references in this block.
            properties[23] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info24);
            // Factory has the interface type IFactory. Writing and reading it depend on how the
            // options describe IFactory, since no converter is attached here.
            var info25 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IFactory>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).Factory!,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).Factory = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Factory",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("Factory", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.IFactory), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 24. A null Factory is written as null and a JSON null is assigned back, because
            // no nullability flags are changed.
            properties[24] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IFactory>(options, info25);
            // IsEmpty is a settable bool on IDockable, so a stored value is assigned back as it
            // was written.
            var info26 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).IsEmpty,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).IsEmpty = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsEmpty",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("IsEmpty", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 25. The options' DefaultIgnoreCondition applies here as it does to every entry
            // in this array.
            properties[25] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info26);
            // IsCollapsable is read and written under the property name exactly as spelled, passed
            // only through the options' naming policy.
            var info27 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).IsCollapsable,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).IsCollapsable = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsCollapsable",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("IsCollapsable", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 26, a bool with both getter and setter.
            properties[26] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info27);
            // Proportion is a double with no number handling of its own. Under default options a
            // NaN or infinite value cannot be written and serialization throws. With
            // AllowNamedFloatingPointLiterals in the options, those values are written as the
            // strings "NaN" and "Infinity" and read back from them.
            var info28 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).Proportion,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).Proportion = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Proportion",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("Proportion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 27. A plain JSON number such as 0.25 reads back to the same double; string
            // forms are rejected unless the options allow reading numbers from strings.
            properties[27] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info28);
            // Dock is of type DockMode, and the name Dock is used as the key without change. Like
            // the other enums it is numeric unless the options add a string converter.
            var info29 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockMode>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).Dock,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).Dock = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Dock",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("Dock", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockMode), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 28. A camelCase naming policy writes this key as dock.
            properties[28] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockMode>(options, info29);
            // DockingState uses the DockingWindowState type with no converter here, so its
            // representation follows the options.
            var info30 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockingWindowState>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).DockingState,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).DockingState = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DockingState",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("DockingState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockingWindowState), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 29. Reading assigns the value straight through the setter, without checking
            // that it is one of the named members.
            properties[29] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockingWindowState>(options, info30);
            // Column, Row, ColumnSpan and RowSpan are four int members in a row. Each one reads
            // only whole JSON numbers that fit in an int.
            var info31 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).Column,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).Column = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Column",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("Column", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 30. When the options have WhenWritingDefault, a Column of 0 is omitted and
            // reading leaves the property's starting value in place.
            properties[30] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info31);
            // Row follows the same integer rules as Column. For example, -1 reads as -1, while 2.0
            // written as a fraction fails.
            var info32 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).Row,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).Row = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Row",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("Row", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 31, an int with both getter and setter.
            properties[31] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info32);
            // ColumnSpan is an int like Column. A span of 0 is written as 0 unless the options'
            // ignore condition drops default values.
            var info33 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).ColumnSpan,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).ColumnSpan = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ColumnSpan",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("ColumnSpan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 32. A quoted "2" reads only if the options allow numbers from strings.
            properties[32] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info33);
            // RowSpan completes the four grid numbers and is typed int.
            var info34 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).RowSpan,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).RowSpan = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "RowSpan",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("RowSpan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 33, the last of the int members in this block.
            properties[33] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info34);
            // IsSharedSizeScope is a settable bool, written as a JSON literal.
            var info35 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).IsSharedSizeScope,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).IsSharedSizeScope = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsSharedSizeScope",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("IsSharedSizeScope", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 34, a bool that is included in output unless the options' ignore condition
            // drops it.
            properties[34] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info35);
            // CollapsedProportion is a double and follows the same floating-point rules as
            // Proportion, so NaN or infinity needs named-literal support in the options.
            var info36 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).CollapsedProportion,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).CollapsedProportion = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CollapsedProportion",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("CollapsedProportion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 35. A value such as 0.5 round-trips exactly, because JSON output for a double
            // keeps enough digits to read back the same number.
            properties[35] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info36);
            // MinWidth, MaxWidth, MinHeight and MaxHeight are four doubles in a row. They are
            // written as JSON numbers and need no converter.
            var info37 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).MinWidth,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).MinWidth = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MinWidth",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("MinWidth", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 36. Under default options a MinWidth of 0 is written as 0, and
            // WhenWritingDefault would drop it.
            properties[36] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info37);
            // MaxWidth is a double. If it holds double.PositiveInfinity, writing throws under
            // default options, and it is written as "Infinity" only when
            // AllowNamedFloatingPointLiterals is set.
            var info38 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).MaxWidth,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).MaxWidth = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MaxWidth",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("MaxWidth", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 37. Reading "Infinity" back needs that same options flag; otherwise the string
            // is rejected.
            properties[37] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info38);
            // MinHeight mirrors MinWidth, a double with both getter and setter.
            var info39 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).MinHeight,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).MinHeight = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MinHeight",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("MinHeight", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 38, a double assigned straight through the IDockable setter.
            properties[38] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info39);
            // MaxHeight mirrors MaxWidth, including the named-literal rule for infinite or NaN
            // values.
            var info40 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).MaxHeight,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).MaxHeight = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MaxHeight",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("MaxHeight", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 39, the last of the size limits.
            properties[39] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info40);
            // CanClose, CanPin, KeepPinnedDockableVisible, CanFloat, CanDrag, CanDrop and
            // CanDockAsDocument are settable bools, each stored and restored as true or false.
            var info41 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).CanClose,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).CanClose = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanClose",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("CanClose", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 40. Reading assigns the stored flag directly, replacing whatever the object
            // held.
            properties[40] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info41);
            // CanPin is a bool like CanClose.
            var info42 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).CanPin,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).CanPin = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanPin",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("CanPin", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 41, a settable bool.
            properties[41] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info42);
            // KeepPinnedDockableVisible is a settable bool on IDockable.
            var info43 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).KeepPinnedDockableVisible,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).KeepPinnedDockableVisible = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "KeepPinnedDockableVisible",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("KeepPinnedDockableVisible", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 42. The key keeps this full name apart from the naming policy, because
            // JsonPropertyName is null.
            properties[42] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info43);
            // PinnedDockDisplayModeOverride is a nullable enum. A JSON null reads back as no
            // value, and a number becomes the enum. typeof(PinnedDockDisplayMode?) in the
            // attribute lookup names Nullable<PinnedDockDisplayMode>, which matches the property's
            // actual type.
            var info44 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.PinnedDockDisplayMode?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).PinnedDockDisplayModeOverride,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).PinnedDockDisplayModeOverride = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "PinnedDockDisplayModeOverride",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("PinnedDockDisplayModeOverride", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.PinnedDockDisplayMode?), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 43. With WhenWritingNull in the options, an override that has no value is
            // omitted instead of being written as null.
            properties[43] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.PinnedDockDisplayMode?>(options, info44);
            // Because typeof(DockRect?) compiles, DockRect is a value type, so PinnedBounds is a
            // Nullable<DockRect>. It is written as null when it has no value and as DockRect's own
            // members otherwise.
            var info45 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockRect?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).PinnedBounds,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).PinnedBounds = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "PinnedBounds",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("PinnedBounds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockRect?), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 44. The inner DockRect is described by the options' metadata for that type,
            // since no converter is set here.
            properties[44] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockRect?>(options, info45);
            // CanFloat is a settable bool, written as a JSON literal.
            var info46 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).CanFloat,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).CanFloat = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanFloat",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("CanFloat", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 45, a bool with getter and setter.
            properties[45] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info46);
            // CanDrag is a settable bool, like CanFloat.
            var info47 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).CanDrag,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).CanDrag = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanDrag",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("CanDrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 46, a bool with getter and setter.
            properties[46] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info47);
            // CanDrop is a settable bool, like CanDrag.
            var info48 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).CanDrop,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).CanDrop = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanDrop",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("CanDrop", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 47, a bool with getter and setter.
            properties[47] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info48);
            // CanDockAsDocument is the last of this group of settable bools.
            var info49 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).CanDockAsDocument,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).CanDockAsDocument = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanDockAsDocument",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("CanDockAsDocument", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 48, a bool with getter and setter.
            properties[48] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info49);
            // DockCapabilityOverrides has its own type with no converter here. Like
            // DockCapabilityPolicy on IDock, its shape comes from the options' metadata for that
            // type.
            var info50 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockCapabilityOverrides>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).DockCapabilityOverrides,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).DockCapabilityOverrides = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DockCapabilityOverrides",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("DockCapabilityOverrides", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockCapabilityOverrides), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 49. Reading assigns the whole value through the setter, replacing any earlier
            // overrides rather than merging with them.
            properties[49] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockCapabilityOverrides>(options, info50);
            // IsModified is a settable bool, so a dockable restored from JSON gets back the flag
            // it was written with.
            var info51 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).IsModified,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).IsModified = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsModified",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("IsModified", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 50, a bool with getter and setter.
            properties[50] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info51);
            // DockGroup is the only string here declared nullable. No nullability flag is cleared,
            // so null passes in both directions even under RespectNullableAnnotations. The
            // attribute lookup uses typeof(string) because a nullable reference annotation is not
            // a separate runtime type.
            var info52 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::Dock.Model.Core.IDockable),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Core.IDockable)obj).DockGroup,
                Setter = static (obj, value) => ((global::Dock.Model.Core.IDockable)obj).DockGroup = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DockGroup",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Core.IDockable).GetProperty("DockGroup", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 51 is the last index, which matches the array length of 52.
            properties[51] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string?>(options, info52);
            // Returns the filled array. No slot is left null, and the entries are written in index
            // order.
            return properties;
        }
    }
}
