/*
 * Builds the JSON serialization metadata for three stream types, MarketDataFilter, MarketChange
 * and MarketDefinition, as part of a System.Text.Json serializer context. Each type has a Create_
 * method that returns its JsonTypeInfo, either the info for a custom converter registered on the
 * options or a fresh object contract. The object contract ties together a way to create the
 * instance, a property initializer that lists per-property getters and setters, and a serialize
 * handler that writes JSON straight to a Utf8JsonWriter. The public typed properties fetch this
 * info once through Options.GetTypeInfo and keep it in a backing field for later reads.
 */
#nullable enable
#pragma warning disable CS0612, CS0618, CS1591, SYSLIB1220, SYSLIB1223

namespace Betfair.Stock.Stream
{
    public partial class BetfairStreamJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.MarketDataFilter> MarketDataFilter
        {
            // The first read asks Options.GetTypeInfo for the contract, casts it to the typed form
            // and stores it; later reads return the stored instance. If two threads read it before
            // the store lands, GetTypeInfo can run twice, and the later assignment wins.
            get => _MarketDataFilter ?? (_MarketDataFilter = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.MarketDataFilter>)Options.GetTypeInfo(typeof(global::Betfair.Stock.Stream.MarketDataFilter)));
        }

        /// <summary>
        /// Returns the contract used to read and write MarketDataFilter. Because both of its
        /// properties are init-only, the contract builds instances through a parameterized creator
        /// rather than a parameterless one.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.MarketDataFilter> Create_MarketDataFilter(global::System.Text.Json.JsonSerializerOptions options)
        {
            // TryGetTypeInfoForRuntimeCustomConverter, from the JsonSerializerContext base,
            // returns true when the options carry a converter for MarketDataFilter. In that case
            // the converter's info is used as-is and the object contract below is skipped.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Betfair.Stock.Stream.MarketDataFilter>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.MarketDataFilter> jsonTypeInfo))
            {
                // Object contract values. The serializer reads these through
                // JsonMetadataServices.CreateObjectInfo, and the property and
                // constructor-parameter lists are only produced when the initializer delegates are
                // invoked.
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Betfair.Stock.Stream.MarketDataFilter> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Betfair.Stock.Stream.MarketDataFilter>
                {
                    // With no parameterless creator, deserialization gathers the property values
                    // into an args array and then calls the parameterized creator. The creator
                    // sets the init-only properties in an object initializer, so args[0] must hold
                    // Fields and args[1] must hold LadderLevels, matching the Position values in
                    // MarketDataFilterCtorParamInit.
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Betfair.Stock.Stream.MarketDataFilter
                    {
                        // The null-forgiving operators only silence nullable warnings; at run time
                        // a null args[0] still assigns null to Fields.
                        Fields = ((global::System.Collections.Generic.List<string>?)args[0])!,
                        LadderLevels = ((global::System.Nullable<int>)args[1])!
                    },
                    PropertyMetadataInitializer = _ => MarketDataFilterPropInit(options),
                    ConstructorParameterMetadataInitializer = MarketDataFilterCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.MarketDataFilter).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = MarketDataFilterSerializeHandler
                };
                // Turns the values above into a live JsonTypeInfo bound to these options.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Betfair.Stock.Stream.MarketDataFilter>(options, objectInfo);
                // A null NumberHandling leaves number handling to whatever the options specify,
                // rather than fixing a per-type setting.
                jsonTypeInfo.NumberHandling = null;
            }
            // Set in both branches, so the info coming from a custom converter is also marked as
            // produced by this context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Builds property metadata for Fields and LadderLevels. Array slot order is also the order
        /// the serializer reads them. The setters here always throw, so values reach the object
        /// only through the parameterized creator in Create_MarketDataFilter.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] MarketDataFilterPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The array size must equal the number of entries filled in below. A larger size would
            // leave a null slot, and a smaller one would throw on the second assignment.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[2];

            // Metadata for Fields, a List of string. A null Converter means the serializer
            // resolves one for that type from the options.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<string>?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.MarketDataFilter),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.MarketDataFilter)obj).Fields,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Fields",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.MarketDataFilter).GetProperty("Fields", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::System.Collections.Generic.List<string>), global::System.Array.Empty<global::System.Type>(), null)
            };
            // The generic type argument is inferred from info0, here List<string>?.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);
            // Fields is required: deserializing a MarketDataFilter from JSON that lacks this
            // property fails instead of leaving Fields unset.
            properties[0].IsRequired = true;
            // Both flags mark Fields as non-nullable for reading and writing. The serializer acts
            // on them only when the options turn on nullable-annotation checks, and then a JSON
            // null for Fields is rejected.
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;

            // Metadata for LadderLevels, an int?. Unlike Fields it is neither required nor marked
            // non-nullable, so it may be absent or null in the JSON.
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.MarketDataFilter),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.MarketDataFilter)obj).LadderLevels,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "LadderLevels",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.MarketDataFilter).GetProperty("LadderLevels", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(int?), global::System.Array.Empty<global::System.Type>(), null)
            };
            // The explicit int? type argument keeps the property info typed as nullable int,
            // matching info1.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int?>(options, info1);

            // Returns the two entries in slot order: Fields first, then LadderLevels.
            return properties;
        }
        /// <summary>
        /// Fast write path for MarketDataFilter, registered as the contract's SerializeHandler so
        /// the serializer can call it instead of walking the property metadata. Each property is
        /// written only when non-null. For example, Fields = ["a"] with LadderLevels null writes an
        /// object holding only the Fields entry.
        /// </summary>
        private void MarketDataFilterSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Betfair.Stock.Stream.MarketDataFilter? value)
        {
            // A null filter becomes a JSON null literal, not an empty object.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // Properties are written in declaration order between the start and end object tokens.
            writer.WriteStartObject();
            // Each property is read once into a local, so the getter runs a single time for both
            // the null test and the write.
            var __tmp_Fields = value.Fields;
            // A null Fields list is skipped entirely, so no name and no null value reach the
            // output, even though the read contract marks Fields as required.
            if (__tmp_Fields != null)
            {
                // The property name comes from PropName_fields, and the list is written by
                // ListStringSerializeHandler rather than by the general serializer.
                writer.WritePropertyName(PropName_fields);
                ListStringSerializeHandler(writer, __tmp_Fields);
            }

            // LadderLevels is omitted when it has no value.
            var __tmp_LadderLevels = value.LadderLevels;
            if (__tmp_LadderLevels != null)
            {
                writer.WritePropertyName(PropName_ladderLevels);
                // Writes the number through the NullableInt32 type info held by this context, so
                // it uses the same contract as any other int? the context writes.
                global::System.Text.Json.JsonSerializer.Serialize(writer, __tmp_LadderLevels, NullableInt32);
            }

            // Closes the object opened at the start, including when neither property was written,
            // which gives an empty object.
            writer.WriteEndObject();
        }

        /// <summary>
        /// Describes the creator's two inputs. Position gives each value's index in the args array
        /// used by the parameterized creator, and IsMemberInitializer marks both as properties set
        /// in an object initializer rather than constructor arguments.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] MarketDataFilterCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                // Fields is position 0 and not nullable. LadderLevels below is position 1 and
                // nullable, matching its int? type.
                Name = "Fields",
                ParameterType = typeof(global::System.Collections.Generic.List<string>),
                Position = 0,
                IsNullable = false,
                IsMemberInitializer = true
            },
            new()
            {
                Name = "LadderLevels",
                ParameterType = typeof(global::System.Nullable<int>),
                Position = 1,
                IsNullable = true,
                IsMemberInitializer = true
            }
        };

        /// <summary>
        /// Returns the contract for MarketChange. This type has a parameterless constructor and
        /// settable properties, so deserialization creates the object first and then assigns each
        /// property through its setter.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.MarketChange> Create_MarketChange(global::System.Text.Json.JsonSerializerOptions options)
        {
            // As for MarketDataFilter, a converter registered on the options for MarketChange
            // takes the place of the object contract built here.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Betfair.Stock.Stream.MarketChange>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.MarketChange> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Betfair.Stock.Stream.MarketChange> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Betfair.Stock.Stream.MarketChange>
                {
                    // The parameterless creator runs before any property is read, so there is no
                    // constructor-parameter metadata and no parameterized creator.
                    ObjectCreator = static () => new global::Betfair.Stock.Stream.MarketChange(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => MarketChangePropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.MarketChange).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = MarketChangeSerializeHandler
                };
                // Binds the MarketChange values to these options. NumberHandling is then left to
                // the options.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Betfair.Stock.Stream.MarketChange>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            // Marks this context as the resolver of the returned info on both paths.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Builds metadata for the six MarketChange properties in slot order: Id, Img, Tv, Con,
        /// MarketDefinition, Rc. None is marked required or non-nullable, so any of them may be
        /// missing from the JSON.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] MarketChangePropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The size, 6, must match the six slots filled below.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[6];

            // Id is a string, and its setter assigns the read value directly, including null.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.MarketChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.MarketChange)obj).Id,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.MarketChange)obj).Id = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Id",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.MarketChange).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };
            // The string type is inferred from info0.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);

            // Img is a bool?. A JSON null or an absent property leaves it without a value.
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.MarketChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.MarketChange)obj).Img,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.MarketChange)obj).Img = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Img",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.MarketChange).GetProperty("Img", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(bool?), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Stored in slot 1, after Id.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool?>(options, info1);

            // Tv is held as a decimal?, so the number read from JSON is kept as a decimal rather
            // than a double.
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<decimal?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.MarketChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.MarketChange)obj).Tv,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.MarketChange)obj).Tv = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Tv",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.MarketChange).GetProperty("Tv", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(decimal?), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Slot 2 takes the decimal? metadata for Tv.
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<decimal?>(options, info2);

            // Con is a second bool? property, built the same way as Img.
            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.MarketChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.MarketChange)obj).Con,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.MarketChange)obj).Con = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Con",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.MarketChange).GetProperty("Con", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(bool?), global::System.Array.Empty<global::System.Type>(), null)
            };
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool?>(options, info3);

            // MarketDefinition is a nested object. Its property info uses the MarketDefinition
            // contract that this context resolves through the options.
            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Betfair.Stock.Stream.MarketDefinition?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.MarketChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.MarketChange)obj).MarketDefinition,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.MarketChange)obj).MarketDefinition = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MarketDefinition",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.MarketChange).GetProperty("MarketDefinition", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::Betfair.Stock.Stream.MarketDefinition), global::System.Array.Empty<global::System.Type>(), null)
            };
            // The type argument is MarketDefinition without the nullable marker, which for a
            // reference type has the same run-time type as info4's.
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Betfair.Stock.Stream.MarketDefinition>(options, info4);

            // Rc is a list of RunnerChange. Setting it replaces the whole list rather than adding
            // to an existing one.
            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::Betfair.Stock.Stream.RunnerChange>?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.MarketChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.MarketChange)obj).Rc,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.MarketChange)obj).Rc = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Rc",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.MarketChange).GetProperty("Rc", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::System.Collections.Generic.List<global::Betfair.Stock.Stream.RunnerChange>), global::System.Array.Empty<global::System.Type>(), null)
            };
            // Fills the last slot; an unfilled slot would be null in the returned array.
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::Betfair.Stock.Stream.RunnerChange>?>(options, info5);

            return properties;
        }
        /// <summary>
        /// Fast write path for MarketChange. Null properties are left out, so an object with only
        /// Id set writes a single name-value pair. Nested values are handed to the MarketDefinition
        /// and RunnerChange list handlers, so one call writes the whole tree.
        /// </summary>
        private void MarketChangeSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Betfair.Stock.Stream.MarketChange? value)
        {
            // A null MarketChange is written as a JSON null literal.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // Output order follows the slot order of MarketChangePropInit: Id, Img, Tv, Con,
            // MarketDefinition, Rc.
            writer.WriteStartObject();
            var __tmp_Id = value.Id;
            if (__tmp_Id != null)
            {
                // Strings are written name and value together in one WriteString call, unlike the
                // nullable values, which write the name first and then serialize the value.
                writer.WriteString(PropName_id, __tmp_Id);
            }
            var __tmp_Img = value.Img;
            if (__tmp_Img != null)
            {
                writer.WritePropertyName(PropName_img);
                // Img and Con both go through the NullableBoolean type info, so each writes true
                // or false.
                global::System.Text.Json.JsonSerializer.Serialize(writer, __tmp_Img, NullableBoolean);
            }

            var __tmp_Tv = value.Tv;
            if (__tmp_Tv != null)
            {
                writer.WritePropertyName(PropName_tv);
                // Tv is written through the NullableDecimal type info, keeping its decimal form in
                // the output.
                global::System.Text.Json.JsonSerializer.Serialize(writer, __tmp_Tv, NullableDecimal);
            }

            var __tmp_Con = value.Con;
            if (__tmp_Con != null)
            {
                writer.WritePropertyName(PropName_con);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __tmp_Con, NullableBoolean);
            }

            var __tmp_MarketDefinition = value.MarketDefinition;
            if (__tmp_MarketDefinition != null)
            {
                writer.WritePropertyName(PropName_marketDefinition);
                // The nested definition is written by MarketDefinitionSerializeHandler, which
                // writes directly to the same writer.
                MarketDefinitionSerializeHandler(writer, __tmp_MarketDefinition);
            }

            var __tmp_Rc = value.Rc;
            if (__tmp_Rc != null)
            {
                writer.WritePropertyName(PropName_rc);
                // The list is written by ListRunnerChangeSerializeHandler. An empty list still
                // writes the name followed by an empty array, because only null is skipped.
                ListRunnerChangeSerializeHandler(writer, __tmp_Rc);
            }

            // Closes the object; when every property is null the result is an empty object.
            writer.WriteEndObject();
        }

         /// <summary>
         /// Defines the source generated JSON serialization contract metadata for a given type.
         /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.MarketDefinition> MarketDefinition => _MarketDefinition ?? (_MarketDefinition = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.MarketDefinition>)Options.GetTypeInfo(typeof(global::Betfair.Stock.Stream.MarketDefinition)));

        /// <summary>
        /// Returns the contract for MarketDefinition, created with its parameterless constructor
        /// and filled through MarketDefinitionPropInit. This is the contract the cached
        /// MarketDefinition property obtains through Options.GetTypeInfo.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.MarketDefinition> Create_MarketDefinition(global::System.Text.Json.JsonSerializerOptions options)
        {
            // A converter registered on the options for MarketDefinition replaces the object
            // contract built below.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Betfair.Stock.Stream.MarketDefinition>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.MarketDefinition> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Betfair.Stock.Stream.MarketDefinition> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Betfair.Stock.Stream.MarketDefinition>
                {
                    // Created empty first, then filled property by property, as with MarketChange.
                    ObjectCreator = static () => new global::Betfair.Stock.Stream.MarketDefinition(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => MarketDefinitionPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.MarketDefinition).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = MarketDefinitionSerializeHandler
                };
                // Binds the values to these options. The property list is only built when the
                // serializer calls the initializer.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Betfair.Stock.Stream.MarketDefinition>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            // Marks this context as the resolver of the returned info, whichever branch produced
            // it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
#pragma warning restore CS0612, CS0618, CS1591, SYSLIB1220, SYSLIB1223
