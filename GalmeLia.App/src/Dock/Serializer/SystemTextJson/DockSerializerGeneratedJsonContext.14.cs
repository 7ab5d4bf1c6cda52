/*
 * Describes, for System.Text.Json, how to read and write one serializable object. A single static
 * method fills a 45-slot array: two ignored TablePanel properties, six properties declared on Tool
 * and thirty-seven declared on DockableBase. Each entry is a JsonPropertyInfoValues record holding
 * the name, declared type, static getter and setter lambdas, ignore condition and a lazy
 * reflection lookup for attributes. JsonMetadataServices.CreatePropertyInfo turns each record into
 * a JsonPropertyInfo tied to the caller's JsonSerializerOptions. The serializer then reads and
 * writes members through those lambdas rather than by reflecting over them. Nullable annotations
 * are off for the file, so only Id and Title get explicit non-nullable flags after creation.
 */
#nullable disable
namespace Dock.Serializer.SystemTextJson
{
    internal sealed partial class DockSerializerGeneratedJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the whole property list on every call: a fresh array and 45 fresh
        /// JsonPropertyInfo objects, with nothing cached, so the caller decides how often that cost
        /// is paid. No panel instance is touched here. The getter and setter lambdas run only
        /// later, when the serializer reads or writes an object, and each first casts the object
        /// argument to the type that declares the member.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] WorkersPanelPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The length must match the entries filled below: 45, indexed 0 through 44. Adding a
            // property without raising this size throws IndexOutOfRangeException at the new
            // assignment. Removing one without lowering it leaves a null slot at the end of the
            // returned array.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[45];

            // Table is typed as object and marked JsonIgnoreCondition.Always, so with this
            // metadata it is neither written nor read. That is why Getter and Setter can stay
            // null: the serializer never needs an accessor for it. Its declaring type is
            // TablePanel, unlike the Tool and DockableBase entries further down.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Object>
            {
                // IsProperty, IsPublic and IsVirtual describe a public, non-virtual property
                // rather than a field. Every entry in this array carries the same three values.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::GalmeLia.App.Docks.Panels.TablePanel),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Table",
                JsonPropertyName = null
            };
#pragma warning disable CS0628, CS0469 // Suppress CS0628 because the ctor might be public. Suppress CS0469 since Activator.CreateInstance might always return null.
#pragma warning disable IL3050
#pragma warning disable IL2026
#pragma warning disable CS8974 // Conversion of method group to non-delegate type    
            info0.AttributeProviderFactory = () => null;
#pragma warning restore CS8974 // Conversion of method group to non-delegate type
#pragma warning restore IL2026
#pragma warning restore IL3050
#pragma warning restore CS0469 // Suppress CS0628 because the ctor might be public. Suppress CS0469 since Activator.CreateInstance might always return null.
            // Converter is null, so any converter for object would come from the options' resolver
            // rather than from this entry. Because the entry is ignored, no Table value is ever
            // routed through it.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);

            // Model follows the same pattern as Table: an object-typed TablePanel member that is
            // always ignored. No "Model" key is written, and nothing read from JSON can be
            // assigned to it, since it has no setter lambda.
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Object>
            {
                // HasJsonInclude and IsExtensionData are false for every entry. No member here is
                // forced into serialization by an include marker, and none collects unmapped JSON
                // keys, so unknown keys follow the options' unmapped-member handling.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::GalmeLia.App.Docks.Panels.TablePanel),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Model",
                JsonPropertyName = null
            };
#pragma warning disable CS0628, CS0469 // Suppress CS0628 because the ctor might be public. Suppress CS0469 since Activator.CreateInstance might always return null.
#pragma warning disable IL3050
#pragma warning disable IL2026
#pragma warning disable CS8974 // Conversion of method group to non-delegate type    
            // Same null attribute provider as the Table entry. Changing only the IgnoreCondition
            // would leave a member with no getter and no setter, which could then be neither
            // written nor read. This factory, Getter and Setter would have to change together with
            // it.
            info1.AttributeProviderFactory = () => null;
#pragma warning restore CS8974 // Conversion of method group to non-delegate type
#pragma warning restore IL2026
#pragma warning restore IL3050
#pragma warning restore CS0469 // Suppress CS0628 because the ctor might be public. Suppress CS0469 since Activator.CreateInstance might always return null.
            // Slot 1 holds Model right after Table. Both occupy slots but contribute no keys to
            // the written JSON.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

            // MdiBounds is declared as DockRect, and PinnedBounds further down uses
            // Nullable<DockRect>, so DockRect is a value type. This property therefore always
            // yields a value on write, and a JSON null for "MdiBounds" makes the read fail rather
            // than storing anything.
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockRect>
            {
                // DeclaringType is Tool for this entry and the next five, so their getter and
                // setter lambdas cast the incoming object to Tool. An object that is not a Tool
                // makes that cast throw InvalidCastException.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiBounds,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiBounds = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MdiBounds",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiBounds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockRect), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // The static lambdas capture nothing, so the delegates hold no reference to the
            // options or to any instance. The same getter serves every object that passes through
            // this JsonPropertyInfo.
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);

            // MdiState is an enum with no converter on the entry. Unless the options or the enum
            // type supply a string-enum converter, it is written and read as its underlying
            // integer. Renaming an enum member then leaves stored JSON valid, while reordering
            // implicitly numbered members changes what stored numbers mean.
            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.MdiWindowState>
            {
                // The AttributeProviderFactory below finds the PropertyInfo by name, public or
                // non-public instance binding, exact return type and an empty index-parameter
                // list. Renaming the property or changing its type without updating the string and
                // the typeof makes GetProperty return null, so attribute inspection through this
                // entry finds nothing.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiState,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiState = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MdiState",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.MdiWindowState), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // With no Order assigned after creation, the slot index is also the member's position
            // among the written keys. MdiState at 3 therefore sits between MdiBounds and MdiZIndex
            // in the output.
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info3);

            // MdiZIndex is read only as a JSON number. With NumberHandling left at default, a
            // quoted "3" fails unless the options allow reading numbers from strings. A fractional
            // 2.5, or anything above Int32.MaxValue (2147483647), fails the read with a
            // JsonException.
            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Int32>
            {
                // NumberHandling is default here and on every entry, so number rules come from
                // JsonSerializerOptions.NumberHandling. Changing that option applies uniformly to
                // all numeric members listed here.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiZIndex,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiZIndex = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MdiZIndex",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiZIndex", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Int32), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // JsonPropertyName is null, so the JSON key comes from PropertyName, passed through
            // the options' naming policy if one is set. With camel case, for example, MdiZIndex is
            // written and matched as "mdiZIndex".
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info4);

            // IsOpen and the two flags after it are Boolean. On read they accept only the JSON
            // literals true and false, so a stored 1 or "true" makes deserialization fail with a
            // JsonException.
            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                // Every entry after slot 1 has both a Getter and a Setter, so each such member is
                // written and also read back. Removing a Setter would leave a member that is still
                // written but never assigned on read.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsOpen,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsOpen = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsOpen",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsOpen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // With PropertyNameCaseInsensitive enabled in the options, a key such as "isopen" also
            // matches this entry on read. With the default case-sensitive matching, only the exact
            // key produced from PropertyName (after any naming policy) matches.
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info5);

            // IsOpen, IsActive and IsSelected are independent entries. On read, each setter runs
            // as its key is reached in the JSON, not in array order. A setter that looks at
            // another flag therefore sees whatever value that flag holds at that moment.
            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsActive,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsActive = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsActive",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsActive", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // Slot 6; the Tool-declared members occupy indices 2 through 7.
            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info6);

            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsSelected,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsSelected = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsSelected",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsSelected", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // Slot 7 closes the run of six Tool members that begins at slot 2.
            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info7);

            // From here to the end, DeclaringType is DockableBase and every accessor casts to it.
            // The entries above cast the same object to Tool, so a serialized object must be
            // assignable to both types, or the failing cast throws InvalidCastException.
            var info8 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Id,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Id = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Id",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.String), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // Id is a string with no converter on the entry. Without other settings, a null Id is
            // written as JSON null, and a JSON null is assigned as null on read.
            properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info8);
            // Marks the getter of slot 8, Id, as non-nullable. When the options enable
            // RespectNullableAnnotations, writing an object whose Id is null throws a
            // JsonException. When they don't, the flag has no effect.
            properties[8].IsGetNullable = false;
            // Setter counterpart for Id: with RespectNullableAnnotations on, a JSON null for "Id"
            // fails the read instead of storing null. Both flags act on the created
            // JsonPropertyInfo, so they must come after CreatePropertyInfo and target the same
            // index.
            properties[8].IsSetNullable = false;

            // Title gets the same string handling as Id. It is the only other entry whose
            // nullability is tightened after creation.
            var info9 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Title,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Title = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Title",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Title", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.String), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // Slot 9. As with Id, the two flags below must target this same index, so moving the
            // Title entry means moving them too.
            properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info9);
            // Getter side for Title: with RespectNullableAnnotations on, a null Title stops
            // serialization of the whole object with a JsonException.
            properties[9].IsGetNullable = false;
            // Setter side for Title: a JSON null for "Title" is rejected only when the options
            // respect nullable annotations. A missing "Title" key is unaffected, since the setter
            // is then simply not called.
            properties[9].IsSetNullable = false;

            // Context is declared as object. On read, the serializer has no concrete type to
            // build, so it stores a JsonElement rather than an instance of what was written. On
            // write, the value's runtime type decides its shape, which needs metadata for that
            // type to be available from the options.
            var info10 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Object>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Context,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Context = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Context",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Context", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Object), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // Slot 10 is the first of four DockableBase members whose values are themselves
            // objects, not scalars.
            properties[10] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info10);

            // Owner is declared as the IDockable interface. Without polymorphism settings in the
            // options, it is written using the interface's own metadata rather than the runtime
            // class, and reading a JSON object into it needs a converter or creation metadata for
            // IDockable. If Owner leads back to an object already being written, writing descends
            // until MaxDepth (64 by default) is exceeded and a JsonException stops it, unless a
            // reference handler is configured.
            var info11 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Owner,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Owner = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Owner",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Owner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IDockable), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // Slot 11: unless the options preserve references, Owner's JSON content is the nested
            // object reached through the getter, written in place rather than as a pointer to
            // another node.
            properties[11] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info11);

            // OriginalOwner gets the same interface-typed treatment as Owner but is a separate
            // member. One object reachable through both can be written twice in the same document
            // unless reference preservation is on.
            var info12 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).OriginalOwner,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).OriginalOwner = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "OriginalOwner",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("OriginalOwner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IDockable), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // Owner and OriginalOwner sit in adjacent slots 11 and 12, so their nested objects
            // appear next to each other in the output.
            properties[12] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info12);

            // Factory is another interface-typed member, IFactory, and the Owner rules apply. It
            // is written through IFactory's metadata and can be read back only if that metadata or
            // a converter can create an instance.
            var info13 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IFactory>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Factory,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Factory = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Factory",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Factory", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IFactory), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // Slot 13. The entries after it hold booleans, numbers, enums, nullable structs,
            // strings and one DockCapabilityOverrides value.
            properties[13] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info13);

            // IsEmpty has a setter lambda like every other included entry. A stored value replaces
            // whatever the newly created object held before the read.
            var info14 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsEmpty,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsEmpty = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsEmpty",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsEmpty", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[14] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info14);

            // The key keeps the spelling IsCollapsable exactly. With the default case-sensitive
            // matching, a key spelled "IsCollapsible" does not match and is skipped as unmapped on
            // read.
            var info15 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsCollapsable,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsCollapsable = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsCollapsable",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsCollapsable", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[15] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info15);

            // Proportion is a double with default number handling. A finite value such as 0.25 is
            // written as 0.25, but NaN or an infinity makes the write fail unless the options
            // allow named floating-point literals. The same option governs reading "NaN" back.
            var info16 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Proportion,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Proportion = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Proportion",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Proportion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Double), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // Slot 16 places Proportion just before the two docking enums.
            properties[16] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info16);

            // Dock and DockingState are enums with no converter on the entry, so the MdiState rule
            // holds: integers by default, names only with a string-enum converter. A number
            // outside the enum's defined members is still read and stored as is.
            var info17 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockMode>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Dock,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Dock = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Dock",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Dock", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockMode), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[17] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info17);

            var info18 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockingWindowState>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockingState,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockingState = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "DockingState",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockingState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockingWindowState), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[18] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info18);

            // Column, Row, ColumnSpan and RowSpan are four Int32 values stored independently. No
            // entry checks that a span is positive or that the values fit together, so a stored 0
            // or -1 is read back unchanged.
            var info19 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Column,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Column = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Column",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Column", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Int32), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[19] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info19);

            var info20 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Row,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Row = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Row",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Row", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Int32), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[20] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info20);

            var info21 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ColumnSpan,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ColumnSpan = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ColumnSpan",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ColumnSpan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Int32), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // Slot 21; ColumnSpan follows Column and Row, and RowSpan takes slot 22.
            properties[21] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info21);

            var info22 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).RowSpan,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).RowSpan = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "RowSpan",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("RowSpan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Int32), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[22] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info22);

            var info23 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsSharedSizeScope,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsSharedSizeScope = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsSharedSizeScope",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsSharedSizeScope", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[23] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info23);

            // CollapsedProportion is a separate double from Proportion at slot 16. This metadata
            // reads and writes each through its own accessor and derives neither from the other.
            var info24 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CollapsedProportion,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CollapsedProportion = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CollapsedProportion",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CollapsedProportion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Double), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[24] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info24);

            // MinWidth, MaxWidth, MinHeight and MaxHeight are four doubles with default number
            // handling. If MaxWidth holds double.PositiveInfinity, writing the object fails unless
            // the options allow named floating-point literals. With that option it is written as
            // the string "Infinity" and read back from it.
            var info25 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinWidth,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinWidth = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MinWidth",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinWidth", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Double), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[25] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info25);

            var info26 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxWidth,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxWidth = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MaxWidth",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxWidth", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Double), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[26] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info26);

            var info27 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinHeight,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinHeight = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MinHeight",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinHeight", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Double), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[27] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info27);

            // No entry compares the size limits. JSON with MinWidth 300 and MaxWidth 100 is read
            // into both members exactly as given.
            var info28 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxHeight,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxHeight = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MaxHeight",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxHeight", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Double), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[28] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info28);

            // CanClose begins a group of Boolean members that continues with CanPin and, after two
            // other entries, CanFloat through CanDockAsDocument. A missing key leaves whatever the
            // newly created object already holds, since its setter is not called.
            var info29 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanClose,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanClose = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanClose",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanClose", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[29] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info29);

            var info30 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanPin,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanPin = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanPin",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanPin", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[30] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info30);

            // KeepPinnedDockableVisible is a plain Boolean. It sits between CanPin and the two
            // pinned-state values that follow.
            var info31 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).KeepPinnedDockableVisible,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).KeepPinnedDockableVisible = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "KeepPinnedDockableVisible",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("KeepPinnedDockableVisible", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[31] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info31);

            // PinnedDockDisplayModeOverride is a nullable enum. Null is written as JSON null
            // unless the options skip nulls on write, and a JSON null reads back as null instead
            // of failing as it would for the non-nullable enums. A number reads into it as it does
            // for Dock.
            var info32 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Nullable<global::Dock.Model.Core.PinnedDockDisplayMode>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedDockDisplayModeOverride,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedDockDisplayModeOverride = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "PinnedDockDisplayModeOverride",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedDockDisplayModeOverride", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Nullable<global::Dock.Model.Core.PinnedDockDisplayMode>), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[32] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info32);

            // Unlike MdiBounds in slot 2, PinnedBounds can hold no value. Null is written as JSON
            // null and accepted on read, while a JSON object is read with DockRect's own metadata
            // and wrapped in the nullable.
            var info33 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Nullable<global::Dock.Model.Core.DockRect>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedBounds,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedBounds = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "PinnedBounds",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedBounds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Nullable<global::Dock.Model.Core.DockRect>), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // With DefaultIgnoreCondition set to WhenWritingNull in the options, an empty
            // PinnedBounds is left out of the JSON entirely. Reading then leaves the member at
            // whatever the new object holds.
            properties[33] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info33);

            var info34 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanFloat,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanFloat = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanFloat",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanFloat", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[34] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info34);

            var info35 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrag,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrag = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanDrag",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[35] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info35);

            var info36 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrop,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrop = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanDrop",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrop", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[36] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info36);

            var info37 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDockAsDocument,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDockAsDocument = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanDockAsDocument",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDockAsDocument", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[37] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info37);

            // DockCapabilityOverrides has no converter on the entry, so its nested shape comes
            // from metadata for its own type obtained from the options, not from anything in this
            // array.
            var info38 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockCapabilityOverrides>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockCapabilityOverrides,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockCapabilityOverrides = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "DockCapabilityOverrides",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockCapabilityOverrides", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockCapabilityOverrides), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[38] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info38);

            // IsModified is restored like any other flag. An object written while it was true
            // reads back with it still true.
            var info39 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsModified,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsModified = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsModified",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsModified", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[39] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info39);

            // DockGroup is a string without the non-nullable flags set for Id and Title. Null
            // passes through in both directions even when the options respect nullable
            // annotations.
            var info40 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockGroup,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockGroup = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "DockGroup",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockGroup", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.String), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[40] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info40);

            // AllowedDockOperations and AllowedDropOperations share the DockOperationMask type.
            // With default enum handling, a combined value is written as one integer: members
            // valued 1 and 4 together would be written as 5 and read back as 5.
            var info41 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDockOperations,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDockOperations = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "AllowedDockOperations",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDockOperations", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockOperationMask), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[41] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info41);

            // AllowedDropOperations is a separate member from AllowedDockOperations. Each is read
            // and written through its own accessor, so JSON may contain one key without the other.
            var info42 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDropOperations,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDropOperations = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "AllowedDropOperations",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDropOperations", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockOperationMask), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[42] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info42);

            var info43 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ShowInSelector,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ShowInSelector = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ShowInSelector",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ShowInSelector", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Boolean), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            properties[43] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info43);

            // SelectorTitle is the last string and, like DockGroup, keeps the default nullability.
            // A null SelectorTitle is written as JSON null regardless of
            // RespectNullableAnnotations, unless the options skip nulls when writing.
            var info44 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).SelectorTitle,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).SelectorTitle = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "SelectorTitle",
                JsonPropertyName = null,
                #pragma warning disable CS8974 // Converting method group to non-delegate type
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("SelectorTitle", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.String), global::System.Type.EmptyTypes, null),
                #pragma warning restore CS8974 // Converting method group to non-delegate type
            };

            // Slot 44 is the last index of the 45-element array. A new entry can go after it only
            // together with a larger array size.
            properties[44] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info44);

            // By this point each of the 45 indices has been assigned exactly once. The only
            // changes made after creation are the nullability flags on slots 8 and 9.
            return properties;
        }
    }
}
