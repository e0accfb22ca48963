/*
 * Stand-in for the parts of the Microsoft C++ library (and the C++/CLI marshalling helpers) that the
 * module calls.
 */
#include "stubs.h"

/* Marshalling buffers are allocated with new[], so they go back the same way. */
void FreeMarshalBuffer(void *buffer)
{
    low_free(buffer);
}
