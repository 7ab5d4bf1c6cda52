using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

#nullable disable annotations
#nullable disable warnings

namespace BetSx.Net.Api
{
    public partial class BetSxJsonContext : JsonSerializerContext
    {
        private JsonTypeInfo<global::BetSx.Net.Api.SxPublicTradesPage> Create_SxPublicTradesPage(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::BetSx.Net.Api.SxPublicTradesPage>(options, out JsonTypeInfo<global::BetSx.Net.Api.SxPublicTradesPage> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::BetSx.Net.Api.SxPublicTradesPage> objectInfo = new JsonObjectInfoValues<global::BetSx.Net.Api.SxPublicTradesPage>
                {
                    ObjectCreator = static () => new global::BetSx.Net.Api.SxPublicTradesPage(),
                    PropertyMetadataInitializer = _ => SxPublicTradesPagePropInit(options),
                    ConstructorAttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxPublicTradesPage).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = SxPublicTradesPageSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::BetSx.Net.Api.SxPublicTradesPage>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static JsonPropertyInfo[] SxPublicTradesPagePropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];

            var info0 = new JsonPropertyInfoValues<global::System.Collections.Generic.List<global::BetSx.Net.Api.SxPublicTrade>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxPublicTradesPage),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxPublicTradesPage)obj).Trades,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxPublicTradesPage)obj).Trades = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Trades",
                JsonPropertyName = "trades",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxPublicTradesPage).GetProperty("Trades", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.List<global::BetSx.Net.Api.SxPublicTrade>), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::BetSx.Net.Api.SxPublicTrade>>(options, info0);

            var info1 = new JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxPublicTradesPage),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxPublicTradesPage)obj).NextKey,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxPublicTradesPage)obj).NextKey = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "NextKey",
                JsonPropertyName = "nextKey",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxPublicTradesPage).GetProperty("NextKey", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<global::System.String>(options, info1);
            return properties;
        }

        /// <summary>
        /// Serialization handler for <see cref="global::BetSx.Net.Api.SxPublicTradesPage"/>.
        /// </summary>
        private void SxPublicTradesPageSerializeHandler(Utf8JsonWriter writer, global::BetSx.Net.Api.SxPublicTradesPage value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else
            {
                writer.WriteStartObject();
                var __TradesValue = value.Trades;
                if (__TradesValue != null)
                {
                    writer.WritePropertyName(PropName_trades);
                    ListSxPublicTradeSerializeHandler(writer, __TradesValue);
                }
                var __NextKeyValue = value.NextKey;
                if (__NextKeyValue != null)
                {
                    writer.WriteString(PropName_nextKey, __NextKeyValue);
                }

                writer.WriteEndObject();
            }
        }

        public JsonTypeInfo<global::BetSx.Net.Api.SxScoreExtra> SxScoreExtra
        {
            get => _SxScoreExtra ?? (_SxScoreExtra = (JsonTypeInfo<global::BetSx.Net.Api.SxScoreExtra>)Options.GetTypeInfo(typeof(global::BetSx.Net.Api.SxScoreExtra)));
        }

        private JsonTypeInfo<global::BetSx.Net.Api.SxScoreExtra> Create_SxScoreExtra(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::BetSx.Net.Api.SxScoreExtra>(options, out JsonTypeInfo<global::BetSx.Net.Api.SxScoreExtra> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::BetSx.Net.Api.SxScoreExtra> objectInfo = new JsonObjectInfoValues<global::BetSx.Net.Api.SxScoreExtra>
                {
                    ObjectCreator = static () => new global::BetSx.Net.Api.SxScoreExtra(),
                    PropertyMetadataInitializer = _ => SxScoreExtraPropInit(options),
                    ConstructorAttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxScoreExtra).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = SxScoreExtraSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::BetSx.Net.Api.SxScoreExtra>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static JsonPropertyInfo[] SxScoreExtraPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];

            var info0 = new JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxScoreExtra),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxScoreExtra)obj).Name,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxScoreExtra)obj).Name = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = "Name",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxScoreExtra).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<global::System.String>(options, info0);

            var info1 = new JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxScoreExtra),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxScoreExtra)obj).Value,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxScoreExtra)obj).Value = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Value",
                JsonPropertyName = "Value",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxScoreExtra).GetProperty("Value", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<global::System.String>(options, info1);
            return properties;
        }

        /// <summary>
        /// Serialization handler for <see cref="global::BetSx.Net.Api.SxScoreExtra"/>.
        /// </summary>
        private void SxScoreExtraSerializeHandler(Utf8JsonWriter writer, global::BetSx.Net.Api.SxScoreExtra value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else
            {
                writer.WriteStartObject();
                var __NameValue = value.Name;
                if (__NameValue != null)
                {
                    writer.WriteString(PropName_Name, __NameValue);
                }
                var __ValueValue = value.Value;
                if (__ValueValue != null)
                {
                    writer.WriteString(PropName_Value, __ValueValue);
                }

                writer.WriteEndObject();
            }
        }

        public JsonTypeInfo<global::BetSx.Net.Api.SxSearchFixture> SxSearchFixture
        {
            get => _SxSearchFixture ?? (_SxSearchFixture = (JsonTypeInfo<global::BetSx.Net.Api.SxSearchFixture>)Options.GetTypeInfo(typeof(global::BetSx.Net.Api.SxSearchFixture)));
        }

        private JsonTypeInfo<global::BetSx.Net.Api.SxSearchFixture> Create_SxSearchFixture(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::BetSx.Net.Api.SxSearchFixture>(options, out JsonTypeInfo<global::BetSx.Net.Api.SxSearchFixture> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::BetSx.Net.Api.SxSearchFixture> objectInfo = new JsonObjectInfoValues<global::BetSx.Net.Api.SxSearchFixture>
                {
                    ObjectCreator = static () => new global::BetSx.Net.Api.SxSearchFixture(),
                    PropertyMetadataInitializer = _ => SxSearchFixturePropInit(options),
                    ConstructorAttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxSearchFixture).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = SxSearchFixtureSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::BetSx.Net.Api.SxSearchFixture>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static JsonPropertyInfo[] SxSearchFixturePropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[5];

            var info0 = new JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxSearchFixture),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxSearchFixture)obj).EventId,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxSearchFixture)obj).EventId = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EventId",
                JsonPropertyName = "eventId",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxSearchFixture).GetProperty("EventId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<global::System.String>(options, info0);

            var info1 = new JsonPropertyInfoValues<global::System.Nullable<global::System.DateTimeOffset>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxSearchFixture),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxSearchFixture)obj).GameTime,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxSearchFixture)obj).GameTime = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "GameTime",
                JsonPropertyName = "gameTime",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxSearchFixture).GetProperty("GameTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Nullable<global::System.DateTimeOffset>), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<global::System.Nullable<global::System.DateTimeOffset>>(options, info1);

            var info2 = new JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxSearchFixture),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxSearchFixture)obj).TeamOneName,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxSearchFixture)obj).TeamOneName = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TeamOneName",
                JsonPropertyName = "teamOneName",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxSearchFixture).GetProperty("TeamOneName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo<global::System.String>(options, info2);

            var info3 = new JsonPropertyInfoValues<global::System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxSearchFixture),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxSearchFixture)obj).TeamTwoName,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxSearchFixture)obj).TeamTwoName = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TeamTwoName",
                JsonPropertyName = "teamTwoName",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxSearchFixture).GetProperty("TeamTwoName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[3] = JsonMetadataServices.CreatePropertyInfo<global::System.String>(options, info3);

            var info4 = new JsonPropertyInfoValues<global::BetSx.Net.Api.SxLeague>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxSearchFixture),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxSearchFixture)obj).League,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxSearchFixture)obj).League = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "League",
                JsonPropertyName = "league",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxSearchFixture).GetProperty("League", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::BetSx.Net.Api.SxLeague), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[4] = JsonMetadataServices.CreatePropertyInfo<global::BetSx.Net.Api.SxLeague>(options, info4);
            return properties;
        }

        /// <summary>
        /// Serialization handler for <see cref="global::BetSx.Net.Api.SxSearchFixture"/>.
        /// </summary>
        private void SxSearchFixtureSerializeHandler(Utf8JsonWriter writer, global::BetSx.Net.Api.SxSearchFixture value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else
            {
                writer.WriteStartObject();
                var __EventIdValue = value.EventId;
                if (__EventIdValue != null)
                {
                    writer.WriteString(PropName_eventId, __EventIdValue);
                }
                var __GameTimeValue = value.GameTime;
                if (__GameTimeValue.HasValue)
                {
                    writer.WritePropertyName(PropName_gameTime);
                    JsonSerializer.Serialize(writer, __GameTimeValue, NullableDateTimeOffset);
                }
                var __TeamOneNameValue = value.TeamOneName;
                if (__TeamOneNameValue != null)
                {
                    writer.WriteString(PropName_teamOneName, __TeamOneNameValue);
                }
                var __TeamTwoNameValue = value.TeamTwoName;
                if (__TeamTwoNameValue != null)
                {
                    writer.WriteString(PropName_teamTwoName, __TeamTwoNameValue);
                }
                var __LeagueValue = value.League;
                if (__LeagueValue != null)
                {
                    writer.WritePropertyName(PropName_league);
                    SxLeagueSerializeHandler(writer, __LeagueValue);
                }

                writer.WriteEndObject();
            }
        }

        public JsonTypeInfo<global::BetSx.Net.Api.SxSport> SxSport
        {
            get => _SxSport ?? (_SxSport = (JsonTypeInfo<global::BetSx.Net.Api.SxSport>)Options.GetTypeInfo(typeof(global::BetSx.Net.Api.SxSport)));
        }

        private JsonTypeInfo<global::BetSx.Net.Api.SxSport> Create_SxSport(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::BetSx.Net.Api.SxSport>(options, out JsonTypeInfo<global::BetSx.Net.Api.SxSport> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::BetSx.Net.Api.SxSport> objectInfo = new JsonObjectInfoValues<global::BetSx.Net.Api.SxSport>
                {
                    ObjectCreator = static () => new global::BetSx.Net.Api.SxSport(),
                    PropertyMetadataInitializer = _ => SxSportPropInit(options),
                    ConstructorAttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxSport).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = SxSportSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::BetSx.Net.Api.SxSport>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
