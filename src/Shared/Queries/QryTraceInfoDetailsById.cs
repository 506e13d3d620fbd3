/*
 * Asks for one trace record with its details by Guid key; the handler answers null when none
 * matches.
 */
namespace MeldeRo.Traces.Shared.Queries;

public record QryTraceInfoDetailsById(Guid Id);
