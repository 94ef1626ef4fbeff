#!/usr/bin/python3
"""Stand-in for a MongoDB server, used by the tests and the example: no MongoDB server can be had
on these machines.

It listens on 127.0.0.1 at the port given on the command line (27017 by default) and speaks
MongoDB's wire protocol through mockupdb; mongomock keeps the documents in memory and computes every
reply. It answers the handshake and the commands that this library's calls send (insert, update,
delete, find, aggregate); any other command gets an error reply. Nothing is kept after it stops.

Run it with Debian's python3, after: apt-get install -y python3-mockupdb python3-mongomock
"""
import datetime
import sys
import threading

import mongomock
from bson.int64 import Int64
from mockupdb import MockupDB

store = mongomock.MongoClient()


def hello():
    # maxWireVersion 6 is MongoDB 3.6; with no logicalSessionTimeoutMinutes the driver sends no
    # sessions.
    return {'ismaster': True, 'isWritablePrimary': True, 'helloOk': True,
            'minWireVersion': 0, 'maxWireVersion': 6,
            'maxBsonObjectSize': 16 * 1024 * 1024, 'maxMessageSizeBytes': 48000000,
            'maxWriteBatchSize': 100000, 'localTime': datetime.datetime.utcnow()}


def insert(collection, doc):
    documents = doc.get('documents', [])
    if documents:
        collection.insert_many(documents)
    return {'n': len(documents)}


def update(collection, doc):
    matched, modified, upserted = 0, 0, []
    for index, statement in enumerate(doc['updates']):
        query, change, upsert = statement.get('q', {}), statement['u'], statement.get('upsert', False)
        if any(key.startswith('$') for key in change):
            write = collection.update_many if statement.get('multi') else collection.update_one
            result = write(query, change, upsert=upsert)
        else:
            result = collection.replace_one(query, change, upsert=upsert)
        matched += result.matched_count
        modified += result.modified_count
        if result.upserted_id is not None:
            upserted.append({'index': index, '_id': result.upserted_id})
    reply = {'n': matched + len(upserted), 'nModified': modified}
    if upserted:
        reply['upserted'] = upserted
    return reply


def delete(collection, doc):
    deleted = 0
    for statement in doc['deletes']:
        remove = collection.delete_one if statement.get('limit') == 1 else collection.delete_many
        deleted += remove(statement.get('q', {})).deleted_count
    return {'n': deleted}


def find(collection, doc):
    cursor = collection.find(doc.get('filter', {}), doc.get('projection'))
    if doc.get('sort'):
        cursor = cursor.sort(list(doc['sort'].items()))
    cursor = cursor.skip(doc.get('skip', 0)).limit(abs(doc.get('limit', 0)))
    return batch(collection, list(cursor))


def aggregate(collection, doc):
    return batch(collection, list(collection.aggregate(doc['pipeline'])))


def batch(collection, documents):
    # Every result goes in the first batch, so the cursor is closed at once.
    return {'cursor': {'id': Int64(0), 'ns': collection.full_name, 'firstBatch': documents}}


COLLECTION_COMMANDS = {'insert': insert, 'update': update, 'delete': delete, 'find': find,
                       'aggregate': aggregate}


def handle(request):
    name = request.command_name
    if name is None:
        return request.fail('only commands are served')
    if name.lower() in ('hello', 'ismaster'):
        return request.reply(hello())
    command = COLLECTION_COMMANDS.get(name)
    if command is None:
        return request.command_err(59, 'no such command: ' + name)
    doc = request.doc
    database = doc.get('$db') or request.namespace.split('.')[0]
    try:
        return request.reply(command(store[database][doc[name]], doc))
    except Exception as error:
        return request.command_err(getattr(error, 'code', None) or 1, '%s: %s' % (type(error).__name__, error))


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 27017
    server = MockupDB(port=port)
    server.autoresponds(handle)
    server.run()
    print('MongoDB stand-in listening on 127.0.0.1:%d' % server.port, flush=True)
    threading.Event().wait()


if __name__ == '__main__':
    main()
