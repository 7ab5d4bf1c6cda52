/*
 * Describes to System.Text.Json how two response models map to JSON, without reflecting over them
 * at run time. For PolyPlaceOrderResponse it supplies per-property metadata and the list of
 * init-only members that are set when an object is built. For PolyPublicProfile it also supplies
 * the cached type-info accessor, the object factory and a direct writer. The serializer calls the
 * factory only after first use of the accessor, and calls the property and parameter initializers
 * later, when it needs them. The array order and Position numbers used by these members must agree
 * with each other, because indexes and args slots are looked up by position.
 */
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Schema;
using System.Text.Json.Serialization.Metadata;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api;

    public partial class PolymarketJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the eight property descriptors for PolyPlaceOrderResponse in a fixed order. The
        /// flags set after the array is built refer to slots 0 to 2 by index, so reordering or
        /// inserting a descriptor silently moves the required and nullability flags onto different
        /// properties.
        /// </summary>
        private static JsonPropertyInfo[] PolyPlaceOrderResponsePropInit(JsonSerializerOptions options)
        {
            // Each descriptor pairs a static getter, used when writing, with a setter that always
            // throws. The property is init-only, so reading JSON never uses the setter; values are
            // applied through the matching entry in PolyPlaceOrderResponseCtorParamInit instead.
            var info0 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse),
                Converter = null,
                Getter = static obj => ((Polymarket.Net.Api.Models.PolyPlaceOrderResponse)obj).Success,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Success",
                JsonPropertyName = "success",
                AttributeProviderFactory = static () => typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse).GetProperty("Success", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(bool), System.Array.Empty<System.Type>(), null),
            };

            // OrderID is mapped to the JSON name "orderID", keeping the capital ID. A response
            // that spells it "orderId" matches only if case-insensitive matching is turned on in
            // the options.
            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse),
                Converter = null,
                Getter = static obj => ((Polymarket.Net.Api.Models.PolyPlaceOrderResponse)obj).OrderID,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OrderID",
                JsonPropertyName = "orderID",
                AttributeProviderFactory = static () => typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse).GetProperty("OrderID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(string), System.Array.Empty<System.Type>(), null),
            };

            // Status is the only member here with an explicit converter. A JsonStringEnumConverter
            // for PolyPlaceOrderStatus is passed through ExpandConverter together with the current
            // options, so the enum is handled as its member names in string form rather than as a
            // number.
            var info2 = new JsonPropertyInfoValues<Polymarket.Net.Api.Enums.PolyPlaceOrderStatus>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse),
                Converter = (System.Text.Json.Serialization.JsonConverter<Polymarket.Net.Api.Enums.PolyPlaceOrderStatus>)ExpandConverter(typeof(Polymarket.Net.Api.Enums.PolyPlaceOrderStatus), new System.Text.Json.Serialization.JsonStringEnumConverter<Polymarket.Net.Api.Enums.PolyPlaceOrderStatus>(), options, true),
                Getter = static obj => ((Polymarket.Net.Api.Models.PolyPlaceOrderResponse)obj).Status,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Status",
                JsonPropertyName = "status",
                AttributeProviderFactory = static () => typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse).GetProperty("Status", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(Polymarket.Net.Api.Enums.PolyPlaceOrderStatus), System.Array.Empty<System.Type>(), null),
            };

            // MakingAmount is kept as a string, as is TakingAmount below, so no numeric parsing or
            // rounding happens here. NumberHandling is null, so a bare JSON number in this field
            // is not accepted as a string under default options.
            var info3 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse),
                Converter = null,
                Getter = static obj => ((Polymarket.Net.Api.Models.PolyPlaceOrderResponse)obj).MakingAmount,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MakingAmount",
                JsonPropertyName = "makingAmount",
                AttributeProviderFactory = static () => typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse).GetProperty("MakingAmount", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(string), System.Array.Empty<System.Type>(), null),
            };

            var info4 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse),
                Converter = null,
                Getter = static obj => ((Polymarket.Net.Api.Models.PolyPlaceOrderResponse)obj).TakingAmount,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TakingAmount",
                JsonPropertyName = "takingAmount",
                AttributeProviderFactory = static () => typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse).GetProperty("TakingAmount", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(string), System.Array.Empty<System.Type>(), null),
            };

            // TransactionsHashes and TradeIDs are List<string> with no custom converter, so each
            // is read from a JSON array of strings. A missing key leaves the property at whatever
            // default the model's initializer gives it.
            var info5 = new JsonPropertyInfoValues<System.Collections.Generic.List<string>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse),
                Converter = null,
                Getter = static obj => ((Polymarket.Net.Api.Models.PolyPlaceOrderResponse)obj).TransactionsHashes,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TransactionsHashes",
                JsonPropertyName = "transactionsHashes",
                AttributeProviderFactory = static () => typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse).GetProperty("TransactionsHashes", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(System.Collections.Generic.List<string>), System.Array.Empty<System.Type>(), null),
            };

            var info6 = new JsonPropertyInfoValues<System.Collections.Generic.List<string>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse),
                Converter = null,
                Getter = static obj => ((Polymarket.Net.Api.Models.PolyPlaceOrderResponse)obj).TradeIDs,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TradeIDs",
                JsonPropertyName = "tradeIDs",
                AttributeProviderFactory = static () => typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse).GetProperty("TradeIDs", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(System.Collections.Generic.List<string>), System.Array.Empty<System.Type>(), null),
            };

            // ErrorMsg is the last slot, index 7, and its position must match Position 7 in the
            // constructor-parameter list.
            var info7 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse),
                Converter = null,
                Getter = static obj => ((Polymarket.Net.Api.Models.PolyPlaceOrderResponse)obj).ErrorMsg,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ErrorMsg",
                JsonPropertyName = "errorMsg",
                AttributeProviderFactory = static () => typeof(Polymarket.Net.Api.Models.PolyPlaceOrderResponse).GetProperty("ErrorMsg", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(string), System.Array.Empty<System.Type>(), null),
            };

            // CreatePropertyInfo binds each descriptor to the given options. The type argument of
            // each call must match the T of its JsonPropertyInfoValues<T>, for example bool for
            // info0 and the enum for info2.
            JsonPropertyInfo[] properties = [
                JsonMetadataServices.CreatePropertyInfo<bool>(options, info0),
                JsonMetadataServices.CreatePropertyInfo<string>(options, info1),
                JsonMetadataServices.CreatePropertyInfo<Polymarket.Net.Api.Enums.PolyPlaceOrderStatus>(options, info2),
                JsonMetadataServices.CreatePropertyInfo<string>(options, info3),
                JsonMetadataServices.CreatePropertyInfo<string>(options, info4),
                JsonMetadataServices.CreatePropertyInfo<System.Collections.Generic.List<string>>(options, info5),
                JsonMetadataServices.CreatePropertyInfo<System.Collections.Generic.List<string>>(options, info6),
                JsonMetadataServices.CreatePropertyInfo<string>(options, info7),
            ];

            // Slots 0, 1 and 2 are Success, OrderID and Status. Marking them required makes
            // deserialization throw a JsonException when "success", "orderID" or "status" is
            // absent. The remaining five members may be omitted.
            properties[0].IsRequired = true;
            properties[1].IsRequired = true;
            // Marks OrderID as non-nullable for both reading and writing. When the options enable
            // RespectNullableAnnotations, a JSON null for "orderID" is rejected instead of being
            // stored.
            properties[1].IsGetNullable = false;
            properties[1].IsSetNullable = false;
            properties[2].IsRequired = true;
            return properties;
        }

        /// <summary>
        /// Lists the members that are filled when a PolyPlaceOrderResponse is created. Position is
        /// the index into the args array given to the object creator, so Success is args[0] and
        /// ErrorMsg is args[7]. IsMemberInitializer marks each one as an init-only property
        /// assignment rather than a real constructor argument.
        /// </summary>
        private static JsonParameterInfoValues[] PolyPlaceOrderResponseCtorParamInit() => new JsonParameterInfoValues[]
        {
            new JsonParameterInfoValues
            {
                // Names here must equal the CLR property names used in
                // PolyPlaceOrderResponsePropInit, so the serializer can pair each parameter with
                // its property. IsNullable is false only for the three required members, Success,
                // OrderID and Status.
                Name = "Success",
                ParameterType = typeof(bool),
                Position = 0,
                IsNullable = false,
                IsMemberInitializer = true
            },
            new JsonParameterInfoValues
            {
                Name = "OrderID",
                ParameterType = typeof(string),
                Position = 1,
                IsNullable = false,
                IsMemberInitializer = true
            },
            new JsonParameterInfoValues
            {
                Name = "Status",
                ParameterType = typeof(Polymarket.Net.Api.Enums.PolyPlaceOrderStatus),
                Position = 2,
                IsNullable = false,
                IsMemberInitializer = true
            },
            new JsonParameterInfoValues
            {
                Name = "MakingAmount",
                ParameterType = typeof(string),
                Position = 3,
                IsNullable = true,
                IsMemberInitializer = true
            },
            new JsonParameterInfoValues
            {
                Name = "TakingAmount",
                ParameterType = typeof(string),
                Position = 4,
                IsNullable = true,
                IsMemberInitializer = true
            },
            new JsonParameterInfoValues
            {
                Name = "TransactionsHashes",
                ParameterType = typeof(System.Collections.Generic.List<string>),
                Position = 5,
                IsNullable = true,
                IsMemberInitializer = true
            },
            new JsonParameterInfoValues
            {
                Name = "TradeIDs",
                ParameterType = typeof(System.Collections.Generic.List<string>),
                Position = 6,
                IsNullable = true,
                IsMemberInitializer = true
            },
            new JsonParameterInfoValues
            {
                Name = "ErrorMsg",
                ParameterType = typeof(string),
                Position = 7,
                IsNullable = true,
                IsMemberInitializer = true
            },
        };
    
        /// <summary>
        /// Typed entry point for serializing and deserializing PolyPublicProfile with this context.
        /// </summary>
        public JsonTypeInfo<global::Polymarket.Net.Api.Models.PolyPublicProfile> PolyPublicProfile
        {
            // The first read resolves the type info through Options.GetTypeInfo and stores it in
            // _PolyPublicProfile. Later reads return the stored instance without another lookup.
            // The cast is valid because the resolver returns metadata for exactly the requested
            // type.
            get => _PolyPublicProfile ??= (JsonTypeInfo<global::Polymarket.Net.Api.Models.PolyPublicProfile>)Options.GetTypeInfo(typeof(global::Polymarket.Net.Api.Models.PolyPublicProfile));
        }

        /// <summary>
        /// Builds the metadata the serializer uses for PolyPublicProfile under the given options.
        /// </summary>
        private JsonTypeInfo<global::Polymarket.Net.Api.Models.PolyPublicProfile> Create_PolyPublicProfile(JsonSerializerOptions options)
        {
            // If this call supplies a type info, that instance is used as it is and none of the
            // object metadata below is built. The object-creation, property and fast-writer setup
            // apply only when the call returns false.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Polymarket.Net.Api.Models.PolyPublicProfile>(options, out JsonTypeInfo<global::Polymarket.Net.Api.Models.PolyPublicProfile> jsonTypeInfo))
            {
                // ObjectCreator is null, so the serializer never creates an empty object and fills
                // it afterwards. It collects all values first, then calls the parameterized
                // creator once. args[0] to args[2] follow the Position values in
                // PolyPublicProfileCtorParamInit, and a missing key gives a null entry, so the
                // (string) cast yields a null property.
                JsonObjectInfoValues<global::Polymarket.Net.Api.Models.PolyPublicProfile> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => 
                    new Polymarket.Net.Api.Models.PolyPublicProfile(){
                        ProxyWallet = (string)args[0], Name = (string)args[1], CreatedAt = (string)args[2]
                        },
                    PropertyMetadataInitializer = _ => PolyPublicProfilePropInit(options),
                    ConstructorParameterMetadataInitializer = PolyPublicProfileCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Models.PolyPublicProfile).GetConstructor(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, System.Array.Empty<System.Type>(), null),
                    SerializeHandler = PolyPublicProfileSerializeHandler
                };

                // PropertyMetadataInitializer is only stored at this point;
                // PolyPublicProfilePropInit runs later, when the serializer first needs
                // per-property data.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Polymarket.Net.Api.Models.PolyPublicProfile>(options, objectInfo);
                // A null NumberHandling leaves number handling to whatever the options specify.
                jsonTypeInfo.NumberHandling = null;
            }

            // Set on both branches, so type info from the custom-converter path is also tied back
            // to this context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Builds the three string property descriptors for PolyPublicProfile. Each is stored at
        /// the index that matches its constructor-parameter Position.
        /// </summary>
        private static JsonPropertyInfo[] PolyPublicProfilePropInit(JsonSerializerOptions options)
        {
            // The array has exactly one slot per mapped property. A new property needs a larger
            // size as well as a matching creator argument and parameter entry.
            var properties = new JsonPropertyInfo[3];

            // As with the order response, the setter always throws because ProxyWallet is
            // init-only. The value reaches the object through args[0] of the creator.
            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Polymarket.Net.Api.Models.PolyPublicProfile),
                Converter = null,
                Getter = static obj => ((global::Polymarket.Net.Api.Models.PolyPublicProfile)obj).ProxyWallet,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ProxyWallet",
                JsonPropertyName = "proxyWallet",
                AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Models.PolyPublicProfile).GetProperty("ProxyWallet", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(string), System.Array.Empty<System.Type>(), null),
            };
            // Index 0 must stay ProxyWallet, because the creator casts args[0] into ProxyWallet.
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

            JsonPropertyInfoValues<string> info1 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Polymarket.Net.Api.Models.PolyPublicProfile),
                Converter = null,
                Getter = static obj => ((global::Polymarket.Net.Api.Models.PolyPublicProfile)obj).Name,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = "name",
                AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Models.PolyPublicProfile).GetProperty("Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(string), System.Array.Empty<System.Type>(), null),
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

            JsonPropertyInfoValues<string> info2 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Polymarket.Net.Api.Models.PolyPublicProfile),
                Converter = null,
                Getter = static obj => ((global::Polymarket.Net.Api.Models.PolyPublicProfile)obj).CreatedAt,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CreatedAt",
                JsonPropertyName = "createdAt",
                AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Models.PolyPublicProfile).GetProperty("CreatedAt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, typeof(string), System.Array.Empty<System.Type>(), null),
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);
            return properties;
        }

        /// <summary>
        /// Writes PolyPublicProfile straight to the Utf8JsonWriter using fixed property names,
        /// without consulting the property descriptors. Its output must stay consistent with the
        /// JSON names declared in PolyPublicProfilePropInit so that round trips read back the same
        /// keys.
        /// </summary>
        private void PolyPublicProfileSerializeHandler(System.Text.Json.Utf8JsonWriter writer, global::Polymarket.Net.Api.Models.PolyPublicProfile? value)
        {
            // A null profile is written as a JSON null literal rather than an empty object.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            // Properties are written in a fixed order: proxyWallet, name, createdAt.
            writer.WriteStartObject();

            // Each value is read once into a local and written only when it is not null. A null
            // member is left out entirely rather than written as null. For example, ProxyWallet
            // "a", Name null and CreatedAt "b" produce {"proxyWallet":"a","createdAt":"b"}.
            string? __v_proxyWallet = value.ProxyWallet;
            if (__v_proxyWallet != null)
            {
                writer.WriteString(PropName_proxyWallet, __v_proxyWallet);
            }

            string? __v_name = value.Name;
            if (__v_name != null)
            {
                writer.WriteString(PropName_name, __v_name);
            }

            string? __v_createdAt = value.CreatedAt;
            if (__v_createdAt != null)
            {
                writer.WriteString(PropName_createdAt, __v_createdAt);
            }

            // Closes the object opened above. It runs on every non-null path, even when all three
            // properties are null, which produces {}.
            writer.WriteEndObject();
        }
    }
