/*
 * Template for an in-memory store of dtos keyed by their Id. Save adds or replaces the entry for
 * dto.Id and returns that key, Get gives null for an unknown id, and each service instance holds
 * its own dictionary.
 */
using System;
using System.Collections.Generic;
using {{projectName}}.Dto.{{routeName}};

namespace {{projectName}}.Service.{{routeName}}
{
    public class {{ClassName}}Service
    {
        private readonly Dictionary<{{TKey}}, {{ClassName}}Dto> _items = new Dictionary<{{TKey}}, {{ClassName}}Dto>();

        public IEnumerable<{{ClassName}}Dto> GetAll() => _items.Values;

        public {{ClassName}}Dto Get({{TKey}} id) => _items.TryGetValue(id, out var dto) ? dto : null;

        public {{TKey}} Save({{ClassName}}Dto dto)
        {
            _items[({{TKey}})dto.Id] = dto;
            return ({{TKey}})dto.Id;
        }

        public void Delete({{TKey}} id) => _items.Remove(id);
    }
}
