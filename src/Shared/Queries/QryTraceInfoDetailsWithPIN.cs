/*
 * Asks for one trace record with its details by PIN; the handler answers null when none matches.
 */
namespace MeldeRo.Traces.Shared.Queries;

public record QryTraceInfoDetailsWithPIN(string PIN);
